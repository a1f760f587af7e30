/*
 * Drives the in-run heads-up display and the end-of-run score screen for the player. Each frame,
 * Update copies the hero's score, multiplier and level into text sprites. It also spawns a sign
 * when the score passes the saved local best or the next friend score. The segment callbacks move
 * a progression index through the level manager's destination positions and redraw three
 * stone-fragment sprites from variables of the player's PlayMaker machine named "FSM", which Start
 * must find first. ShowScorePopUp freezes time and saves statistics to PlayerPrefs; the button
 * handlers then set the time scale back to 1 before sharing, registering a name, buying or loading
 * another scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class HUD_Control : MonoBehaviour
{
	/// <summary>
	/// Delays in seconds for the Invoke calls in Start. Each one schedules its Tuto_Show_ method
	/// once, and only in Classic mode with tutorials on and outside editor test runs.
	/// </summary>
	public int					TutoAppearSeconds_Tuto_Show_TutoGravel = 10;
	public int					TutoAppearSeconds_Tuto_Show_TutoJump = 20;
	public int					TutoAppearSeconds_Tuto_Show_TutoObstacle = 30;
	public int					TutoAppearSeconds_Tuto_Show_TutoDoubleJump = 40;
	public int					TutoAppearSeconds_Tuto_Show_TutoStone = 50;
	public SpriteText			ScoreText;
	public SpriteText			ScoreMultiplier;
	public SpriteText			LevelAndSpeed;
	public SpriteText			ScoreScreen_Score;
	public SpriteText			ScoreScreen_Time;
	public SpriteText			NewRecord;
	public GameObject			ScorePopUp;
	public GameObject			ScoreSign_Prefab;
	public GameObject			MessageSign_Prefab;
	public GameObject			ScorePopUpBuyBonusModeBtt;
	public GameObject			txtField;
	public tk2dSprite			Sprite_StoneFragment_1;
	public tk2dSprite			Sprite_StoneFragment_2;
	public tk2dSprite			Sprite_StoneFragment_3;
	/// <summary>
	/// Number of times Set_SegmentBsettings has run in this scene; it starts at 0 and is shown in
	/// txt_TowerPassedCounter.
	/// </summary>
	private int					TowerPassedCounter;
	public SpriteText			txt_TowerPassedCounter;
	public SpriteText			txt_NameRegistered;
	public UITextField			txtField_NameRegistered;
	public tk2dAnimatedSprite	sp_TowerLapFX;
	public GameObject			ScoreAddedTextFX;
	public GameObject			ShowTuto_Tip;
	public GameObject			BuyPopUp_Prefab;
	private GameObject			goBuyPopUp;
	public GameObject			ShareOnFacebook_Button;
	public LevelPatternsManager_Control	LevMan;
	public GameObject			Player;
	public HeroControl			pHeroControl;
	/// <summary>
	/// Set in Start to the first PlayMakerFSM on Player whose FsmName is "FSM". It stays null if
	/// none matches, and StoneFragmentUpdateStates dereferences it.
	/// </summary>
	private	PlayMakerFSM		pFSM;
	/// <summary>
	/// Index into LevMan.Dest_Positions. SetDestProgressionPosition increments it before reading,
	/// so entry 0 is never read here.
	/// </summary>
	private	int					currentProgSegment;
	public AudioSource			snd_Run;
	public AudioSource			snd_Jump;
	private float				OldPlayerPosX;
	private	float				NextStepPosition;
	private float				OldStepPosX;
	private	bool				NextStepSetted;
	private Mesh				barMesh;
	/// <summary>
	/// Latches after the new-record sign is spawned, so Update shows it at most once per scene.
	/// </summary>
	private bool				RecordDisplayed;
    public GameObject           TowerBG;
    public GameObject           GravelPitBG;
	 
	/// <summary>
	/// Index of the next friend score to beat. Scores are checked in list order, so a later entry
	/// is only compared once every earlier one has been passed.
	/// </summary>
	public int	currentIndexFriendScore;
	
	/// <summary>
	/// Final score captured in ShowScorePopUp. Score_RegisterName_Click reports this value, not the
	/// live hero score.
	/// </summary>
	private int scoreReached;
	
	
	// Use this for initialization
	void Start () 
	{
		// Persistent count of scene starts; with the default of 0, the first start stores 1.
		int tutoCount = PlayerPrefs.GetInt("tutoCount",0);
		tutoCount++;
		
		PlayerPrefs.SetInt("tutoCount",tutoCount);
		
		
		currentIndexFriendScore = 0;
		PlayMakerFSM[] allFSMs = Player.GetComponents<PlayMakerFSM>();

		foreach(PlayMakerFSM FSM in allFSMs)
		{
			if(FSM.FsmName == "FSM")
			{
				pFSM = FSM;
				break;
			}
		}
		RecordDisplayed = false;
		
		// Depends on pFSM, which the loop above has just set.
		StoneFragmentUpdateStates();
		
		//Manage record of user to show
		
		JalleTix_Manager.Instance.Statistics_LocalBestScore = PlayerPrefs.GetInt("LocalBestScore",0);
		
		
		
		
		//Segment progression settings
		currentProgSegment = 0;
		NextStepSetted = false;
		
		// Resets the one-shot tutorial flags so each guarded tutorial can appear once in this run.
		JalleTix_Manager.Instance.showed_TutoScore = false;
		JalleTix_Manager.Instance.showed_TutoObstacle = false;
		JalleTix_Manager.Instance.showed_TutoTower = false;
		JalleTix_Manager.Instance.showed_TutoStone = false;
		
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic)
		{
			if(JalleTix_Manager.Instance.showTutorial)
			{
                if (JalleTix_Manager.Instance.isTestFromEditor == false && JalleTix_Manager.Instance.isTestFromEditorByLevel == false)
                {
                    // With the default fields, the tips fire at 10, 20, 30, 40 and 50 seconds.
                    // Invoke runs on scaled time, so these timers stop while timeScale is 0.
                    Invoke("Tuto_Show_TutoGravel", TutoAppearSeconds_Tuto_Show_TutoGravel);
                    Invoke("Tuto_Show_TutoJump", TutoAppearSeconds_Tuto_Show_TutoJump);
                    Invoke("Tuto_Show_TutoObstacle", TutoAppearSeconds_Tuto_Show_TutoObstacle);
                    Invoke("Tuto_Show_TutoDoubleJump", TutoAppearSeconds_Tuto_Show_TutoDoubleJump);
                    Invoke("Tuto_Show_TutoStone", TutoAppearSeconds_Tuto_Show_TutoStone);
                }
			}	
		}
		
	}
	

	
	// Update is called once per frame
	void Update () {
		
		// The cast truncates the score, so 152.9 shows as "152".
		ScoreText.Text = ((int)pHeroControl.mScore).ToString();
		// A stored best of 0 counts as no record, so the very first run never gets this sign. For
		// example, best 300 and score 301 spawns it once.
		if(JalleTix_Manager.Instance.Statistics_LocalBestScore != 0 && RecordDisplayed == false && (int)pHeroControl.mScore > JalleTix_Manager.Instance.Statistics_LocalBestScore)
		{
			
			GameObject pop = (GameObject)Instantiate(ScoreSign_Prefab);
            pop.transform.parent = Camera.mainCamera.transform;
			pop.transform.localPosition = Vector3.zero;
			pop.GetComponentInChildren<ScoreSigncontrol>().mText.Text = JalleTix_Manager.Instance.Statistics_LocalBestScore.ToString();
			pop.GetComponentInChildren<ScoreSigncontrol>().mTextName.Text = JalleTix_Manager.Instance.Localization.GetText("Title_EnterName");
			RecordDisplayed = true;
				
		}
		
		if(JalleTix_SocialSystem.Instance.JALTELIOFacebook.IsEnableByUser())
		{
			if(JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScoresProccesed)
			{
				if(currentIndexFriendScore < JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScores.Count )
				{
					// At most one friend is passed per frame. If the score jumps past several
					// friends, their signs appear on successive frames.
					if((int)pHeroControl.mScore > JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScores[currentIndexFriendScore].value )
					{
						
						GameObject pop = (GameObject)Instantiate(ScoreSign_Prefab);
            			pop.transform.parent = Camera.mainCamera.transform;
						pop.transform.localPosition = Vector3.zero;
						pop.GetComponentInChildren<ScoreSigncontrol>().mText.Text = JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScores[currentIndexFriendScore].value.ToString();
						pop.GetComponentInChildren<ScoreSigncontrol>().mTextName.Text = JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScores[currentIndexFriendScore].userName;
					
						currentIndexFriendScore ++;
					}
				}	
			}	
		}
		
		
		
		
		
		ScoreMultiplier.Text = "x"+pHeroControl.ScoreMultiplier.ToString();
		
		// Formats one decimal for the speed value, for example "Level: 2 Speed: 1 SpeedValue:
		// 7.5".
		LevelAndSpeed.Text = "Level: "+pHeroControl.currentLevel+" Speed: "+pHeroControl.currentSpeedLevel+ " SpeedValue: "+pHeroControl.currentSpeedLevelValue.ToString("f1");
	
		
	}
	
	
	/// <summary>
	/// On entering segment A, shows the third fragment object, advances to the next destination and
	/// sets the A-to-B flag on both the hero and the manager.
	/// </summary>
	public void	Set_SegmentAsettings()
	{
		Sprite_StoneFragment_3.gameObject.active = true;
		SetDestProgressionPosition();
			
		pHeroControl.GoFromAtoB = true;
		JalleTix_Manager.Instance.GoFromAtoB = true;
	
	}
	
	/// <summary>
	/// On entering segment B, counts a tower lap, plays its effect and advances to the next
	/// destination. It then clears the A-to-B flag and awards the tower bonus from the stones
	/// currently held.
	/// </summary>
	public void	Set_SegmentBsettings()
	{
		
		TowerPassedCounter++;
		txt_TowerPassedCounter.Text = TowerPassedCounter.ToString();
		
		sp_TowerLapFX.Play("TowerLap");
		
		SetDestProgressionPosition();	
		
		pHeroControl.GoFromAtoB = false;
		JalleTix_Manager.Instance.GoFromAtoB = false;
		
		pHeroControl.AddScoreBonusTower(pHeroControl.numOfCurrentStones);
	}
	
	public void Set_SegmentABsettings()
	{	
	}
	
	/// <summary>
	/// Redraws the fragment sprites when leaving B toward A, after the stone counts may have
	/// changed.
	/// </summary>
	public void Set_SegmentBAsettings()
	{
		StoneFragmentUpdateStates();
	}
	
	/// <summary>
	/// Records the player's x position and the previous destination, then advances the index. Once
	/// the index reaches Dest_Positions.Count, NextStepPosition keeps its last value; with 3
	/// positions, the first two calls read indices 1 and 2 and later calls read nothing.
	/// </summary>
	private void SetDestProgressionPosition()
	{
		NextStepSetted = true;
		
		OldPlayerPosX = Player.transform.position.x;
		OldStepPosX = NextStepPosition;
		currentProgSegment++;
	
		if( currentProgSegment < LevMan.Dest_Positions.Count )
			NextStepPosition = LevMan.Dest_Positions[currentProgSegment]; 

	}
	
	private void HideBar()
	{
	}
	
	private void ShowBar()
	{
	}
	
	
	/// <summary>
	/// Maps the FSM's stone and fragment counts onto three sprites. Frame 3 marks a full stone and
	/// frame 0 an empty one. Sprite 3 shows the partial fragment count unless all three stones are
	/// held. Counts outside 0 to 3 leave the sprites unchanged.
	/// </summary>
	public void StoneFragmentUpdateStates()
	{
		
		int numStones = pFSM.FsmVariables.GetFsmInt("CurrentStones").Value; 
		
		int numFragments = pFSM.FsmVariables.GetFsmInt("CurrentStoneFragments").Value;
		
		if(numStones == 3)
		{
			Sprite_StoneFragment_1.renderer.enabled = true;
			Sprite_StoneFragment_2.renderer.enabled = true;
			Sprite_StoneFragment_3.renderer.enabled = true;
			
			SpFrg_3(3);
			SpFrg_1(3);
			SpFrg_2(3);
			
			
		}
		
		if(numStones == 2)
		{
			Sprite_StoneFragment_1.renderer.enabled = true;
			Sprite_StoneFragment_2.renderer.enabled = true;
			Sprite_StoneFragment_3.renderer.enabled = true;
			
			SpFrg_3(numFragments);
			SpFrg_2(3);
			SpFrg_1(3);
		
		}
		
		// Example: 1 stone and 2 fragments hides sprite 1 (frame 0), shows sprite 2 full (frame 3)
		// and sprite 3 at frame 2.
		if(numStones == 1)
		{		
			Sprite_StoneFragment_1.renderer.enabled = false;
			Sprite_StoneFragment_2.renderer.enabled = true;
			Sprite_StoneFragment_3.renderer.enabled = true;
			
			SpFrg_1(0);
			SpFrg_2(3);
			SpFrg_3(numFragments);
			
		}
		
		if(numStones == 0)
		{
			Sprite_StoneFragment_1.renderer.enabled = false;
			Sprite_StoneFragment_2.renderer.enabled = false;
			Sprite_StoneFragment_3.renderer.enabled = true;
			
			SpFrg_3(numFragments);
			SpFrg_2(0);
			SpFrg_1(0);
		}
		
		
	}
	
	private void SpFrg_3(int s)
	{
		Sprite_StoneFragment_3.spriteId = s;
	}
	
	
	
	private void SpFrg_2(int s)
	{
		Sprite_StoneFragment_2.spriteId = s;
	}
	
	private void SpFrg_1(int s)
	{
		Sprite_StoneFragment_1.spriteId = s;
	}
	
	/// <summary>
	/// A time scale of 0 freezes scaled motion, Invoke timers and WaitForSeconds; the click
	/// handlers below restore it to 1.
	/// </summary>
	public void	Pause()
	{
		Time.timeScale = 0f;	
	}
	
	public void Click_ActivateBonus()
	{
		Debug.LogError("Esto esta inutilizado");
	
	}
	
	/// <summary>
	/// Uses the same accumulation as ShowScorePopUp, so calling both in one scene adds the elapsed
	/// time twice.
	/// </summary>
	public void	SaveUnfinishedGameTime()
	{
			JalleTix_Manager.Instance.Statistics_SecondsPlayed = PlayerPrefs.GetInt("SecondsPlayed",0);
			// The cast drops fractions, so 95.8 seconds adds 95.
			JalleTix_Manager.Instance.Statistics_SecondsPlayed += (int)Time.timeSinceLevelLoad;
			PlayerPrefs.SetInt("SecondsPlayed",JalleTix_Manager.Instance.Statistics_SecondsPlayed);
			
			if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus)
			{
				JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed = PlayerPrefs.GetInt("SecondsBonusPlayed",0);
				JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed += (int)Time.timeSinceLevelLoad;
				PlayerPrefs.SetInt("SecondsBonusPlayed",JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed);	
			}
			
	}
	 
	/// <summary>
	/// Silences the run sounds, saves the game statistics and the best score, then freezes time and
	/// fills the score screen. It also registers a saved name automatically and finally destroys
	/// the level objects to free memory.
	/// </summary>
	public void ShowScorePopUp()
	{
		snd_Run.volume = 0f;
		snd_Jump.volume = 0f;
		
		JalleTix_Manager.Instance.Statistics_GamesPlayed = PlayerPrefs.GetInt("GamesPlayed",0);
		JalleTix_Manager.Instance.Statistics_GamesPlayed ++;
		PlayerPrefs.SetInt("GamesPlayed",JalleTix_Manager.Instance.Statistics_GamesPlayed);
		
		JalleTix_Manager.Instance.Statistics_SecondsPlayed = PlayerPrefs.GetInt("SecondsPlayed",0);
		JalleTix_Manager.Instance.Statistics_SecondsPlayed += (int)Time.timeSinceLevelLoad;
		PlayerPrefs.SetInt("SecondsPlayed",JalleTix_Manager.Instance.Statistics_SecondsPlayed);
		
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus)
		{
			JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed = PlayerPrefs.GetInt("SecondsBonusPlayed",0);
			JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed += (int)Time.timeSinceLevelLoad;
			PlayerPrefs.SetInt("SecondsBonusPlayed",JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed);	
		}
		
		
		JalleTix_Manager.Instance.Statistics_LocalBestScore = PlayerPrefs.GetInt("LocalBestScore",0);
		
		bool isNewRecord = false;
		
		// The comparison is strict, so equalling the stored best is not a new record.
		if((int)pHeroControl.mScore > JalleTix_Manager.Instance.Statistics_LocalBestScore )
		{
			
			JalleTix_Manager.Instance.Statistics_LocalBestScore = (int)pHeroControl.mScore;
			PlayerPrefs.SetInt("LocalBestScore",JalleTix_Manager.Instance.Statistics_LocalBestScore );
			
			NewRecord.renderer.enabled = true;
			isNewRecord = true;
		}
		// Saved here because both the share handler and the delayed post read "mLastScore" back.
		PlayerPrefs.SetInt("mLastScore",(int)pHeroControl.mScore);
		PlayerPrefs.SetInt("doubleJump_Counter",pHeroControl.HM.doubleJump_Counter);

		// Must be set before the automatic Score_RegisterName_Click below, which reports this
		// value.
		scoreReached = (int)pHeroControl.mScore;
		
		PlayerPrefs.SetInt("DoubleJumpAllTimeCount",JalleTix_Manager.Instance.Statistics_DoubleJumpAllTimeCount);
		
		Time.timeScale = 0.0f;
		
		ScoreScreen_Score.text = "Score: "+((int)pHeroControl.mScore).ToString("f0");
        // Example: 125.4 seconds gives 2 minutes and 5 seconds, shown as "Time: 2 : 05".
        int minutes = Mathf.FloorToInt(Time.timeSinceLevelLoad / 60);
        int seconds = Mathf.FloorToInt(Time.timeSinceLevelLoad % 60);
		Debug.Log("min "+minutes.ToString()+" seg "+seconds.ToString());
		string secondsToShow = string.Empty;
		// Pads single-digit seconds with a leading zero.
		if(seconds < 10)
		{
			secondsToShow = "0"; 
		}
		ScoreScreen_Time.text = "Time: "+minutes.ToString()+" : "+secondsToShow+seconds.ToString();
		ScorePopUp.SetActiveRecursively(true);
	
		if(JalleTix_Manager.Instance.isBonusModeBought())
		{
			ScorePopUpBuyBonusModeBtt.SetActiveRecursively(false);
		}
		
		// The "NoName" default tells an unset key apart from a stored name; a stored empty string
		// is skipped as well.
		string preName = PlayerPrefs.GetString("NameRegistered","NoName");
		
		
		if(preName != "NoName" && preName != string.Empty)
		{
			txtField.SetActiveRecursively(false);
			preName = PlayerPrefs.GetString("NameRegistered",string.Empty);
			txtField_NameRegistered.Text = preName;
			Debug.Log("preName: "+preName);
			// Registers without user input. Even if txt_NameRegistered is too short to save, the
			// name already in PlayerPrefs is reported.
			Score_RegisterName_Click();
		}		
		
        // Tears the level down only after the popup is shown. DestroyImmediate removes the
        // backgrounds now, so the unload and collection that follow can reclaim their assets.
        LevMan.DestroyCreatedElements();
		DestroyImmediate(GravelPitBG);
		DestroyImmediate(TowerBG);
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// When logged in, fades the button over 1 second and hides it at 1.2 seconds so the fade can
	/// finish, then posts. Otherwise it shows the login popup and posts after a delay. The time
	/// scale is set to 1 because iTween, Invoke and WaitForSeconds would stall at 0.
	/// </summary>
	public void Score_ShareOnFacebook_Click()
	{
		
		if(JalleTix_SocialSystem.Instance.JALTELIOFacebook.isLoggedIn())
		{
			
			iTween.FadeTo(ShareOnFacebook_Button,0f,1);
			Invoke("HideFBBtt",1.2f);
			
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.PostMessageWithDialog(	"http://www.studio.example/", 
																				"http://studio.example/redir/img_hosted/Icone_BR_114.png", 
																				"Babel Running", 
																				" ", 
																				JalleTix_Manager.Instance.Localization.GetText("IndicationScore")+""+PlayerPrefs.GetInt("mLastScore").ToString());	
		}
		else
		{
			JalleTix_Manager.Instance.ShowFacebook_preLoginPopUp(true);	
			StartCoroutine(PostScoreDelay(PlayerPrefs.GetInt("mLastScore").ToString()));
		}		
		
		Time.timeScale = 1.0f;
		
	}
	
	
	/// <summary>
	/// Waits 7 scaled seconds after the login popup, then posts the score text without checking the
	/// login state again.
	/// </summary>
	IEnumerator PostScoreDelay(string mScoreScreen_Score)
	{
		
		yield return new WaitForSeconds(7f);
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.PostMessageWithDialog(	"http://www.studio.example/", 
																			"http://studio.example/redir/img_hosted/Icone_BR_114.png", 
																			"Babel Running", 
																			" ", 
																			JalleTix_Manager.Instance.Localization.GetText("IndicationScore")+mScoreScreen_Score);
	}
	
	
	
	
	private void HideFBBtt()
	{
		ShareOnFacebook_Button.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// Time.timeScale is global and carries across scene loads, so it has to be reset before
	/// loading.
	/// </summary>
	public void Score_MainMenu_Click()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel("MainMenu");	
	}
	
	public void Score_PlayAgain_Click()
	{
		
		Time.timeScale = 1.0f;
		Application.LoadLevel("LoadingPRE");	
	}
	
	/// <summary>
	/// Spawns the purchase popup at the camera's pose and points every child UIButton's
	/// scriptWithMethodToInvoke at this object, so Buy_Buy_Click and Buy_Back_Click here handle its
	/// buttons. Each call overwrites goBuyPopUp.
	/// </summary>
	public void Score_BuyBonusMode_Click()
	{
		Time.timeScale = 1.0f;
		
		Transform cameraTransf = Camera.mainCamera.transform;
		goBuyPopUp = (GameObject)Instantiate(BuyPopUp_Prefab,cameraTransf.position,cameraTransf.rotation);
		
		UIButton[] BTTS = goBuyPopUp.GetComponentsInChildren<UIButton>();
			
		foreach(UIButton bt in BTTS)
		{
			bt.scriptWithMethodToInvoke = this;	
		}
	
		goBuyPopUp.transform.parent = cameraTransf;
		
	}
	/// <summary>
	/// Example: (50, "Tower") produces "+50 Tower".
	/// </summary>
	public void ShowScoreRecieveFX(int scoreAdded,string additionalText)
	{
		string fxString = "+"+scoreAdded.ToString()+" "+additionalText;
		
	 	GameObject starFX = (GameObject) Instantiate(ScoreAddedTextFX);
        starFX.transform.parent = Camera.mainCamera.transform;
		starFX.GetComponent<SpriteText>().Text = fxString;
		
	}
	
	public void Tuto_Show_TutoBegin()
	{
	}
	
	public void Tuto_Show_TutoGravel()
	{
			ShowTutorial("Tuto_GravelPit");	
	}
	public void Tuto_Show_TutoJump()
	{
			ShowTutorialActionLabel("Tuto_Jump","Jump");	
	}
	public void Tuto_Show_TutoDoubleJump()
	{
			ShowTutorialActionLabel("Tuto_DoubleJump","DoubleJump");	
	}
	
	/// <summary>
	/// Only sets the flag; no sign is shown.
	/// </summary>
	public void Tuto_Show_TutoScore()
	{
		if(!JalleTix_Manager.Instance.showed_TutoScore)
		{
			JalleTix_Manager.Instance.showed_TutoScore = true;	
		}
	}
	/// <summary>
	/// The manager flag prevents repeats within a run. The gravel, jump and double-jump tips have
	/// no such guard.
	/// </summary>
	public void Tuto_Show_TutoStone()
	{
		if(!JalleTix_Manager.Instance.showed_TutoStone)
		{
			ShowTutorial("Tuto_Stones");
			JalleTix_Manager.Instance.showed_TutoStone = true;
		}
	}
	public void Tuto_Show_TutoObstacle()
	{
		if(!JalleTix_Manager.Instance.showed_TutoObstacle)
		{
			ShowTutorial("Tuto_Obstacles");
			
			JalleTix_Manager.Instance.showed_TutoObstacle = true;	
		}
	}
	public void Tuto_Show_TutoTower()
	{
		if(!JalleTix_Manager.Instance.showed_TutoTower)                                               
		{
			ShowTutorial("Tuto_Tower");
			
			JalleTix_Manager.Instance.showed_TutoTower = true;
		}
	}
	
	public void Tuto_Show_TutoTower_2()
	{
	}
	
	
	private void ShowSignMessage(string TextID)
	{
		GameObject pop = (GameObject)Instantiate(MessageSign_Prefab);
        pop.transform.parent = Camera.mainCamera.transform;
		pop.transform.localPosition = Vector3.zero;
		pop.GetComponentInChildren<ScoreSigncontrol>().mText.Text = JalleTix_Manager.Instance.Localization.GetText(TextID);
	}
	
	/// <summary>
	/// Uses the same ID as both the localization key and the sprite name. Nothing is shown when
	/// tutorials are off.
	/// </summary>
	private void ShowTutorial(string tutoID)
	{
		if(JalleTix_Manager.Instance.showTutorial)
		{
			GameObject pop = (GameObject)Instantiate(MessageSign_Prefab);
            pop.transform.parent = Camera.mainCamera.transform;
			pop.transform.localPosition = Vector3.zero;
			ScoreSigncontrol script = pop.GetComponentInChildren<ScoreSigncontrol>();
			script.mText.Text = JalleTix_Manager.Instance.Localization.GetText(tutoID);
			
			tk2dSprite tutoImg = pop.GetComponentInChildren<tk2dSprite>(); 
			tutoImg.spriteId = tutoImg.GetSpriteIdByName(tutoID);
		}
	}
	
	/// <summary>
	/// Both labels use the same localized key. "Jump" enables only the first tap label and
	/// "DoubleJump" enables both; any other Action leaves the prefab's defaults.
	/// </summary>
	private void ShowTutorialActionLabel(string tutoID,string Action)
	{
		if(JalleTix_Manager.Instance.showTutorial)
		{
			GameObject pop = (GameObject)Instantiate(MessageSign_Prefab);
            pop.transform.parent = Camera.mainCamera.transform;
			pop.transform.localPosition = Vector3.zero;
			ScoreSigncontrol script = pop.GetComponentInChildren<ScoreSigncontrol>();
			script.mText.Text = JalleTix_Manager.Instance.Localization.GetText(tutoID);
			
			
			script.SpriteTextLbl1.Text = JalleTix_Manager.Instance.Localization.GetText("Tuto_Jump_PC");
			script.SpriteTextLbl2.Text = JalleTix_Manager.Instance.Localization.GetText("Tuto_Jump_PC");
			
			if(Action == "Jump")
			{
				script.TapLabel1.enabled = true;
				script.TapLabel2.enabled = false;
			}
			if(Action == "DoubleJump")
			{
				script.TapLabel1.enabled = true;
				script.TapLabel2.enabled = true;
			}
			
			tk2dSprite tutoImg = pop.GetComponentInChildren<tk2dSprite>(); 
			tutoImg.spriteId = tutoImg.GetSpriteIdByName(tutoID);
			
		}
	}
	
	
	/// <summary>
	/// Saves the typed name only if it has at least 2 characters. It then reports scoreReached
	/// under whatever name is stored, which is empty if none was ever saved, using it as both the
	/// user name and the id, to the leaderboard for the current mode.
	/// </summary>
	public void Score_RegisterName_Click()
	{	
		if(txt_NameRegistered.Text.Length > 1)
		{
			txtField.SetActiveRecursively(false);
			
			Debug.Log("Registar nombre: "+txt_NameRegistered.Text);
			PlayerPrefs.SetString("NameRegistered",txt_NameRegistered.Text);
		}
		
		string	registeredName = PlayerPrefs.GetString("NameRegistered",string.Empty);
		Debug.Log("Llega a regiatart: "+registeredName);
		
		// Add String TO Leaderboard
		JALTELIOSocialLocalLocalUser localUser = new JALTELIOSocialLocalLocalUser();
		localUser.userName = registeredName;
		localUser.id = registeredName;
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.localUser = localUser;
		
		if( JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic )
		{
			JalleTix_SocialSystem.Instance.ReportScoreToAll(scoreReached,JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC);
		}
		else
		{
			JalleTix_SocialSystem.Instance.ReportScoreToAll(scoreReached,JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS);
		}
	}
	
	
	/// <summary>
	/// Deactivates the popup at once so it disappears immediately, while Destroy removes it after
	/// 0.5 scaled seconds.
	/// </summary>
	public void Buy_Buy_Click()
	{
		
		Destroy(goBuyPopUp,0.5f);
		goBuyPopUp.SetActiveRecursively(false);
		
		JALTELIO_BulkyServices.buyItemDirectly();	
	}
	
	public void Buy_Back_Click()
	{
		Destroy(goBuyPopUp,0.5f);
		goBuyPopUp.SetActiveRecursively(false);
	}
	
}
