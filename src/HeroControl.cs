/*
 * Runs the player character's per-frame game rules: forward walk speed, a distance-based score,
 * the carried-stone score multiplier, sprinting, quicksand sinking, the ground shadow, the bonus
 * powers and the time- and score-based achievements. It registers itself with the JalleTix_Manager
 * singleton in Awake and builds its speed table in Start. Update then drives speed, score,
 * quicksand and achievements, and LateUpdate places the shadow. The PlayMaker FSM holds the
 * authoritative stone count ("CurrentStones") and receives the score ("CurrentScore"). CheckStones
 * copies that count into numOfCurrentStones and ScoreMultiplier, which the stone effect methods
 * and UpdateScore read. Movement values are written into the sibling HeroMovement component's
 * movement settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroControl : MonoBehaviour {

	/// <summary>
	/// The three carried-stone objects are shown or hidden by CheckStones to match the FSM stone
	/// count, filling in order 1, 2, 3.
	/// </summary>
	public GameObject Stone_1;
	public GameObject Stone_2;
	public GameObject Stone_3;
	
	public GameObject Stone_Destroy;
	
	public Transform HeroShadow;
	public PlayMakerFSM mFSM;
	
	/// <summary>
	/// Walk speed table built in Start; SetSpeed, SetDirectlySpeed, UpdateSpeed and the keypad edit
	/// methods all index into it, so any index they use must stay below its count.
	/// </summary>
	List<float> Speeds;
	/// <summary>
	/// Indexed by CurrentSpeedStage in UpdateSpeed, so it needs an entry for every stage that is
	/// reached.
	/// </summary>
	public List<float> Acelerations;

	//Used for change speed state (up or down)
	public int CurrentSpeedStage;
	
	public float mScore;
	public float mScoreNoMultiplied;
	/// <summary>
	/// Stone count plus one, set by CheckStones: 1 with no stones up to 4 with three; UpdateScore
	/// multiplies the distance score by it.
	/// </summary>
	public int ScoreMultiplier;
	/// <summary>
	/// Cached copy of the FSM "CurrentStones" value, refreshed only by CheckStones; PlayGetStone
	/// and PlayDropStone choose their effect slots from this cache, not from the FSM.
	/// </summary>
	public int numOfCurrentStones;
	
	public AudioClip audioClipLevelUp;
	public AudioClip sndDropMax;
	public AudioClip sndDrop;
	public AudioClip sndDrop_Level;
	public AudioClip sndDropMax_Level;
	public AudioClip sndGetStone;
	public AudioClip sndHitNoStonesLeft;
	public HeroMovement HM;
	public Transform mTrans;
	public bool InSpring;
	/// <summary>
	/// Stacked sprint count, kept between 0 and 5 by DoSprint and TimeToDownSprint; each level adds
	/// 0.35 to walk speed.
	/// </summary>
	int SprintLevel;
	bool InputSpring;
	
	public float MaxOffset = 0.5f;
	public float SandOffsetSpeedDown = 0.2f;
	public float SandOffsetSpeedJumping = 0.2f;
	
	/// <summary>
	/// Makes PlayGiveStone skip the delayed level-up sound on its first call after Start and play
	/// it on every later call.
	/// </summary>
	bool FirstGravelPitArrive  = false;
	
	public Camera_Control CamControl;
	
	public tk2dAnimatedSprite HeroAnimSprite;

	//Other test anims
	public tk2dAnimatedSprite StoneFX_1;
	public tk2dAnimatedSprite StoneFX_2;
	public tk2dAnimatedSprite StoneFX_3;
	public tk2dAnimatedSprite BonusCollectFX;
	
	/// <summary>
	/// Per-frame vertical shift applied to the hero sprite while in quicksand; it is added to the
	/// sprite's position every frame, so the sprite keeps moving while the value is non-zero.
	/// </summary>
	public float SandOffset;
	/// <summary>
	/// Sprite local position captured in Start; QuicksandExit snaps the sprite back to it, undoing
	/// all accumulated sand shifts.
	/// </summary>
	public Vector3 originalLp;
	public bool QuicksandGoingUp;
	
	public int currentLevel;

	public int currentSpeedLevel;
	public float currentSpeedLevelValue;

	public enum BonusItems{None,LongJump,Invulnerability,StoneMax,StoneFragment,BulletTime,Quicker,LunarGravity,MultiplierBonus,ScoreBonus,Count};
	
	public HUD_Control mHUD;
	
	public BonusPower bp_LongJump;
	public BonusPower bp_Invulnerability;
	public BonusPower bp_StoneMax;
	public BonusPower bp_StoneFragment;
	public BonusPower bp_BulletTime;
	public BonusPower bp_Quicker;
	public BonusPower bp_LunarGravity;
	public BonusPower bp_MultiplierBonus;
	public BonusPower bp_ScoreBonus;
	
	public bool GoFromAtoB;
	
	
	//Used for bonus if desire, not used now
	public float gameTime;
	
	/// <summary>
	/// Physics layer mask used by the shadow raycast.
	/// </summary>
	int layerShadowMask;
	/// <summary>
	/// Last ground height the shadow ray hit; kept when a ray misses so the shadow holds its
	/// previous height.
	/// </summary>
	float lastYShadow;

	public List<int> UsedBonusInThisRow;	
	public int RealSelectedUsedBonusItemCounter;
	
	/// <summary>
	/// Registering with the manager in Awake, before any Start runs, lets other scripts reach this
	/// component from their own Start.
	/// </summary>
	void Awake(){
		JalleTix_Manager.Instance.mHeroControl = this;
		mOLD_CurrentBonus = HeroControl.BonusItems.None;
		UsedBonusInThisRow = new List<int>();
	}
	
	// Use this for initialization
	void Start () {
		lastHitTime = 0;
		// Bit 11 set, so the shadow raycast only hits colliders on layer 11.
		layerShadowMask =1<<11;
		lastYShadow = 0;
		FirstGravelPitArrive = false;
		
		// Loads the saved all-time double-jump count into the manager for statistics.
		JalleTix_Manager.Instance.Statistics_DoubleJumpAllTimeCount = PlayerPrefs.GetInt("DoubleJumpAllTimeCount",0);
		
		mTrans = transform;	
		mCurrentBonus = HeroControl.BonusItems.None;
		//Configure speeds, one per speed level
		Speeds = new List<float>();

		// Classic mode gets a 2.6 entry that the other modes lack, and with the tutorial an extra
		// 2.4 is put in front of it. The same index therefore gives a different speed per mode:
		// index 0 is 2.4 with the tutorial, 2.6 in Classic without it, and 2.7 otherwise.
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic){
			if(JalleTix_Manager.Instance.showTutorial){
				Speeds.Add(2.4f);
			}

			Speeds.Add(2.6f);
			Speeds.Add(2.7f);
			Speeds.Add(2.8f);
			Speeds.Add(2.9f);
			Speeds.Add(3.0f);
			Speeds.Add(3.2f);
			Speeds.Add(3.4f);
			Speeds.Add(3.6f);
			Speeds.Add(3.8f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
		}else{
			Speeds.Add(2.7f);
			Speeds.Add(2.8f);
			Speeds.Add(2.9f);
			Speeds.Add(3.0f);
			Speeds.Add(3.2f);
			Speeds.Add(3.4f);
			Speeds.Add(3.6f);
			Speeds.Add(3.8f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
			Speeds.Add(4.0f);
		}
		
		// Appended in every mode, so the last entry is always 4.2.
		Speeds.Add(4.2f);

		HM = transform.GetComponent<HeroMovement>();
		mScore = 0;
		numOfCurrentStones = 0;
		// Applies Speeds[0] as the starting walk speed; HM must be assigned first because SetSpeed
		// writes into it.
		SetSpeedStage(0);

		SprintLevel = 0;

		originalLp = HeroAnimSprite.transform.localPosition;

		// Starts at -1; IncreaseCurrentLevel must raise it above 0 before SetCurrentLevel has any
		// effect.
		currentLevel = -1;

		GoFromAtoB = true;
		
		// Syncs stone objects and multiplier with whatever count the FSM starts with.
		CheckStones();
		
		// Saved total play seconds; the long-distance achievements in Update add the current level
		// time to it.
		AcomulatedTimePlaying = PlayerPrefs.GetInt("SecondsPlayed",0);
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus){
			// In Bonus mode the ProfessionalRunner achievement is checked once, ten seconds after
			// Start.
			Invoke("CheckFirstPlayBonus",10);
		}

		testTrophyIndex = 0;
	}


	/// <summary>
	/// Shows the localized title for testTrophyIndex, zero-padded to two digits (index 5 gives key
	/// "TrophyTitle05", index 12 gives "TrophyTitle12"), then advances to the next index.
	/// </summary>
	void TestArchievementMsn(){
		string extra = string.Empty;
		if(testTrophyIndex < 10){
			extra = "0";
		}

		JalleTix_Manager.Instance.ShowAchievementMessage(JalleTix_Manager.Instance.Localization.GetText("TrophyTitle"+extra+testTrophyIndex.ToString()));
		testTrophyIndex++;
	}
	
	/// <summary>
	/// Grants the achievement only if the social system does not already report it.
	/// </summary>
	void CheckFirstPlayBonus(){
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ProfessionalRunner)){
			JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ProfessionalRunner,
			                       				JalleTix_Manager.Instance.Localization.GetText("TrophyTitle14"));		
		}
	}

	int testTrophyIndex;
	
	// Update is called once per frame
	void Update () {	
		// Publishes the hero position to the manager every frame for other scripts.
		JalleTix_Manager.Instance.PlayerPosY = mTrans.position.y;
		JalleTix_Manager.Instance.PlayerPos = mTrans.position;
		
		// Runs before the quicksand step, so acceleration is applied even while sinking.
		UpdateSpeed();
		if(HM.canControl){
			UpdateScore();
		}
		//Quicksand test
		if(HM.inQuicksand){
			// SandOffset falls by SandOffsetSpeedDown per second, and the sprite moves by the
			// current SandOffset each frame, so the sinking speeds up over time.
			SandOffset -= SandOffsetSpeedDown*Time.deltaTime;
			
			Vector3 lp = HeroAnimSprite.transform.localPosition;
			lp.y += SandOffset;
			HeroAnimSprite.transform.localPosition = lp;
			
			// Once SandOffset drops below MaxOffset the hero is stuck: jumping is disabled, the
			// sprite is restored and the FSM gets the quicksand obstacle event.
			if(SandOffset < MaxOffset){
				HM.DeactivateJump();
				QuicksandExit();
				mFSM.Fsm.Event("ObstacleHitQuickSand");
			}
		}
		
		// While QuickSandGoUp's 0.2 s window is open, SandOffset rises at SandOffsetSpeedJumping
		// per second but is not pushed further once it reaches 0.4.
		if(QuicksandGoingUp){
			if(SandOffset < 0.4f){
				SandOffset += SandOffsetSpeedJumping*Time.deltaTime;
			}
		}

		//IGNORAR ESTA PARTE SOLO PARA EDICION DE VELOCIDADES A DISTANCIA
		if(Input.GetKeyDown(KeyCode.KeypadPlus)){
			// Keypad plus and minus change the current level's table speed at runtime (see
			// EditIncreaseSpeed).
			EditIncreaseSpeed();
		}
		
		if(Input.GetKeyDown(KeyCode.KeypadMinus)){
			EditDecreaseSpeed();
		}

		// The four no-hit achievements compare time since the last ReportHit against 120, 300, 420
		// and 600 seconds; lastHitTime starts at 0, so before any hit they count from level load.
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Deft)){
			if(Time.timeSinceLevelLoad - lastHitTime >= 120){
				Debug.LogWarning("ALACANANAN DEFT: ");
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Deft,
							JalleTix_Manager.Instance.Localization.GetText("TrophyTitle05"));						
			}
		}
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Survivor)){
			if(Time.timeSinceLevelLoad - lastHitTime >= 300){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Survivor,
							JalleTix_Manager.Instance.Localization.GetText("TrophyTitle06"));						
			}
		}
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Obstinate)){
			if(Time.timeSinceLevelLoad - lastHitTime >= 420){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Obstinate,
							JalleTix_Manager.Instance.Localization.GetText("TrophyTitle07"));						
			}
		}
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Ungodly)){
			if(Time.timeSinceLevelLoad - lastHitTime >= 600){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Ungodly,
							JalleTix_Manager.Instance.Localization.GetText("TrophyTitle08"));						
			}
		}
		
		// Bonus-mode survival achievements use total level time rather than time since a hit: 60,
		// 180, 300, 420 and 600 seconds.
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus){
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Persevering)){
					if(Time.timeSinceLevelLoad >= 60){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Persevering,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle16"));
					}
			}
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Unweary)){
					if(Time.timeSinceLevelLoad >= 180){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Unweary,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle17"));
					}
			}
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Tough)){
					if(Time.timeSinceLevelLoad >= 300){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Tough,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle18"));
					}
			}
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_OnTheRoadAgain)){
					if(Time.timeSinceLevelLoad >= 420){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_OnTheRoadAgain,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle19"));
					}
			}
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Stakhanovist)){
					if(Time.timeSinceLevelLoad >= 600){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Stakhanovist,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle20"));
					}
			}
		}
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_LongDistanceRunner)){
				// Example: 1750 saved seconds plus 60 seconds this level reaches 1800 and grants
				// the achievement.
				if(AcomulatedTimePlaying + Time.timeSinceLevelLoad >= 1800){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_LongDistanceRunner,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle10"));
						// Writes a total past the 1800 threshold into the saved play seconds.
						PlayerPrefs.SetInt("SecondsPlayed",1860);
				}
		}	
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_MarathonRunner)){
				if(AcomulatedTimePlaying + Time.timeSinceLevelLoad >= 3600){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_MarathonRunner,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle11"));
						PlayerPrefs.SetInt("SecondsPlayed",3660);
				}
		}
	
		// Bonus mode only; it needs both 120 seconds without a hit and 120 seconds without
		// collecting a bonus.
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_DontTouchAnything)){
				if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus){
					if(Time.timeSinceLevelLoad - lastHitTime >= 120 
					&& Time.timeSinceLevelLoad - lastBonusTime >= 120){
						JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_DontTouchAnything,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle23"));						
					}
				}
		}
	}

	/// <summary>
	/// Level time of the last ReportHit; the no-hit achievement timers measure from it.
	/// </summary>
	float lastHitTime = 0.0f;//Used by the hero
	/// <summary>
	/// Level time of the last ActivateBonus; the DontTouchAnything check measures from it.
	/// </summary>
	float lastBonusTime = 0.0f;//Used by the hero
	/// <summary>
	/// Called on an obstacle hit. It restarts every no-hit timer and breaks the bonus streak that
	/// the DopedRunner and MoreBonus achievements count.
	/// </summary>
	public void ReportHit(){
		lastHitTime = Time.timeSinceLevelLoad;
		CollectedBonusWithNoObstacle = 0;
		
		if(JalleTix_Manager.Instance.SndFXEnabled){
			audio.PlayOneShot(SndHit);
		}
	}

	float AcomulatedTimePlaying = 0;
	
	/// <summary>
	/// Bonuses collected since the last hit; ActivateBonus increments it and ReportHit clears it.
	/// </summary>
	int CollectedBonusWithNoObstacle = 0;

	//Shadow
	public void LateUpdate(){
		// Runs after Update so the shadow follows the hero's final position for the frame.
		RaycastHit hit;
		
		Ray ray = new Ray(mTrans.position, -Vector3.up);
		// Casts straight down up to 20 units from the hero; on a miss the previous ground height
		// is kept.
		if(Physics.Raycast(ray, out hit, 20.0f, layerShadowMask)) {
				lastYShadow = hit.point.y;
    	}
	
		Vector3 tmp = HeroShadow.position;
		// Sits the shadow 0.3 units above the hit ground.
		tmp.y = lastYShadow + 0.3f;
		HeroShadow.position = tmp;
		
	
		// The shadow shrinks with height above ground: on the ground the scale is 1.1, and 5 units
		// up it is 1.1 - 5*0.07 = 0.75.
		HeroShadow.localScale = Vector3.one*(1.1f - (mTrans.position.y - lastYShadow)*0.07f);
	}
	
	public void HideShadow(){
		HeroShadow.renderer.enabled = false;
	}
	
	public void CheckStones(){
		// Reads the FSM count and sets stone visibility and multiplier; counts other than 0 to 3
		// match no branch and leave both unchanged.
		numOfCurrentStones = mFSM.FsmVariables.GetFsmInt("CurrentStones").Value;
		
		if(numOfCurrentStones == 0){
			Stone_1.SetActiveRecursively(false);
			Stone_2.SetActiveRecursively(false);
			Stone_3.SetActiveRecursively(false);
			ScoreMultiplier = 1;
		}

		if(numOfCurrentStones == 1){
			Stone_1.SetActiveRecursively(true);
			Stone_2.SetActiveRecursively(false);
			Stone_3.SetActiveRecursively(false);
			ScoreMultiplier = 2;
		}
		
		if(numOfCurrentStones == 2){
			Stone_1.SetActiveRecursively(true);
			Stone_2.SetActiveRecursively(true);
			Stone_3.SetActiveRecursively(false);
			ScoreMultiplier = 3;		
		}
		
		if(numOfCurrentStones == 3){
			Stone_1.SetActiveRecursively(true);
			Stone_2.SetActiveRecursively(true);
			Stone_3.SetActiveRecursively(true);
			ScoreMultiplier = 4;		
		}
		
		// The HUD is refreshed on every call, whichever branch ran.
		mHUD.StoneFragmentUpdateStates();
	}
	
	
	//***********
	//SPEED SYSTEM
	public void SetSpeedStage(int speedstage){
		// SetSpeed applies the stage at once, without the gradual acceleration.
		CurrentSpeedStage = speedstage;
		SetSpeed();
	}
	
	public void NextSpeedStage(){
		CurrentSpeedStage+=1;
		SetSpeed();
	}
	
	/// <summary>
	/// Stage never goes below 0; at 0 the speed is still reapplied.
	/// </summary>
	public void BackSpeedStage(){
		if(CurrentSpeedStage >= 1){
			CurrentSpeedStage-=1;
		}
		SetSpeed();
	}


	/// <summary>
	/// Uses currentLevel as a direct index into Speeds, ignoring CurrentSpeedStage.
	/// </summary>
	public void UpdateScrollSpeedForThisLevel(){
		SetDirectlySpeed(currentLevel);
	}
	
	/// <summary>
	/// Only acts once currentLevel is already above 0, so the initial -1 and level 0 ignore calls.
	/// </summary>
	public void SetCurrentLevel(int level){
		if(currentLevel > 0){
			currentLevel = level;
			UpdateScrollSpeedForThisLevel();
		}
	}

	public void IncreaseCurrentLevel(){
		currentLevel+=1;
		UpdateScrollSpeedForThisLevel();
	}
	
	
	/// <summary>
	/// Logs half the previous walk speed, then sets walk speed to a flat 4 whatever the level.
	/// </summary>
	public void IncreasePercentSpeedForQuickerBonus(){
		Debug.Log("IncreasePercentSpeedForQuickerBonus "+(0.5f*HM.movement.walkSpeed));
		HM.movement.walkSpeed = 4;
	}
	
	public void DecreasePercentSpeedForTsunami(){
		HM.movement.bonusSpeed = 1;
	}
	
	public void IncreasePercentSpeedForTsunami(){
		HM.movement.bonusSpeed = 1.2f;
	}
	
	/// <summary>
	/// Resets the multiplier and re-applies the level speed, which only happens when currentLevel
	/// is above 0.
	/// </summary>
	public void RestoreSpeedFromScrollSpeedChangeBonus(){
		HM.movement.bonusSpeed = 1;
		SetCurrentLevel(currentLevel);
	}
	
	/// <summary>
	/// Stage s uses entry s-2, and stages 0 to 2 all use entry 0; for example stage 5 uses
	/// Speeds[3].
	/// </summary>
	void SetSpeed(){		
		if(CurrentSpeedStage-2 > -1){
			HM.movement.walkSpeed = Speeds[CurrentSpeedStage-2];
		}else{
			HM.movement.walkSpeed = Speeds[0];
		}
	}
	
	/// <summary>
	/// Sets walk speed to a table entry and records the level index and value that the keypad edit
	/// methods use.
	/// </summary>
	void SetDirectlySpeed(int numSpeed){
		HM.movement.walkSpeed = Speeds[numSpeed];
		currentSpeedLevel = numSpeed;
		currentSpeedLevelValue = Speeds[numSpeed];
	}
	
	void UpdateSpeed(){
		// Only raises the speed, by the stage's acceleration per second, until it reaches
		// Speeds[CurrentSpeedStage]; it never lowers it, so sprint and bonus boosts above the
		// target stay until something else lowers them.
		if(HM.movement.walkSpeed < Speeds[CurrentSpeedStage])
			HM.movement.walkSpeed += Acelerations[CurrentSpeedStage]*Time.deltaTime;
	}
	
	
	/// <summary>
	/// The per-second gain is 1% of the hero's X position times the multiplier, so scoring speeds
	/// up with distance: at x=500 with two stones (multiplier 3) it gains 5*3 = 15 points per
	/// second.
	/// </summary>
	void UpdateScore(){ //Formula axis X
		mScoreNoMultiplied = 0.01f*mTrans.position.x;
		if(HM.canControl){
			mScore += (mScoreNoMultiplied*ScoreMultiplier*Time.deltaTime );
		}
		// The total is pushed into the FSM every call, even when no points were added.
		mFSM.FsmVariables.GetFsmFloat("CurrentScore").Value = mScore;

		// The Classic score achievements trigger above 10000, 30000 and 50000; the Bonus mode one
		// triggers above 50000.
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_NiceWalk)){
			if( mScore > 10000 && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic ){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_NiceWalk, 
				                       				JalleTix_Manager.Instance.Localization.GetText("TrophyTitle01"));
			}
		}

		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ObstacleRace)){
			if( mScore > 30000 && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic ){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ObstacleRace,
				                       				JalleTix_Manager.Instance.Localization.GetText("TrophyTitle02"));
			}
		}
		
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_LongRun)){
			if( mScore > 50000 && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic ){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_LongRun,
				                       				JalleTix_Manager.Instance.Localization.GetText("TrophyTitle03"));
			}
		}
	
		if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ANeverEndingRoad)){
			if( mScore > 50000 && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus ){
				JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ANeverEndingRoad,
				                       				JalleTix_Manager.Instance.Localization.GetText("TrophyTitle04"));
			}
		}
	}
	
	public void HideStones(){
	
	}
	
	public void ShowStones(){
	
	}
	
	/// <summary>
	/// InSpring is set only for a 0.01 s pulse. Each call adds a sprint level, up to 5, with +0.35
	/// walk speed and a camera offset of minus the level. Calls at level 5 add no level but still
	/// restart the decay timer.
	/// </summary>
	public void DoSprint(){
		InSpring = true;	
		StartCoroutine("TimeToJumpTestSprint");
		
		// SprintLevel never exceeds 5, so this test always passes and every call resets the decay
		// countdown.
		if(SprintLevel < 6){
			StopCoroutine("TimeToDownSprint");
			if(SprintLevel < 5){
				SprintLevel +=1;
				HM.movement.walkSpeed += 0.35f;
				CamControl.SprintOffset = SprintLevel*-1;
			}
			// Started by name so the StopCoroutine("TimeToDownSprint") call above can cancel it.
			StartCoroutine("TimeToDownSprint");
		}
	}

	IEnumerator TimeToJumpTestSprint(){
		yield return new WaitForSeconds(0.01f);	
		InSpring = false;
	}

	/// <summary>
	/// Shows the stone break effect and hides the first stone; after 0.4 s the effect hides and
	/// CheckStones restores visuals from the FSM count.
	/// </summary>
	public void PlayDestroy(){
		Stone_Destroy.SetActiveRecursively(true);
		Stone_1.SetActiveRecursively(false);
		Stone_Destroy.GetComponentInChildren<tk2dAnimatedSprite>().Play("StoneDestroy");
		
		StartCoroutine(TimeToDestroyAnim());
	}
	
	IEnumerator TimeToDestroyAnim(){
		yield return new WaitForSeconds(0.4f);	
		Stone_Destroy.SetActiveRecursively(false);
		CheckStones();
	}

	/// <summary>
	/// Every second it removes one sprint level and its 0.35 speed, and it restarts itself by name
	/// until the level reaches 0. Example: level 3 decays to 0 over three seconds.
	/// </summary>
	IEnumerator TimeToDownSprint(){
		yield return new WaitForSeconds(1);		
		if(SprintLevel > 0){
			SprintLevel-=1;
			HM.movement.walkSpeed -= 0.35f;
			Debug.Log("Sprint level: "+SprintLevel);
			CamControl.SprintOffset = SprintLevel*-1;
		}
		if(SprintLevel > 0){
			StartCoroutine("TimeToDownSprint");	
		}
	}
	
	public void QuicksandEnter(){
		HM.inQuicksand = true;
	}
	
	/// <summary>
	/// Restores the sprite position captured in Start and clears both quicksand flags.
	/// </summary>
	public void QuicksandExit(){
		HeroAnimSprite.transform.localPosition = originalLp;
		HM.inQuicksand = false;
		QuicksandGoingUp = false;
	}

	/// <summary>
	/// Opens a 0.2 s window in which Update raises SandOffset.
	/// </summary>
	public void QuickSandGoUp(){
		QuicksandGoingUp = true;
		StartCoroutine(TimeTo_QuicksandGoingUp());
	}
	
	IEnumerator TimeTo_QuicksandGoingUp(){
		yield return new WaitForSeconds(0.2f);	
		QuicksandGoingUp = false;
	}
	
	public void AddFullStoneScore(){
		mScore += 300;
		mHUD.ShowScoreRecieveFX(300,string.Empty);
	}

	/// <summary>
	/// Tower bonus: 1 stone gives 200, 2 give 400 and 3 give 800, each with a localized label;
	/// other values add nothing.
	/// </summary>
	public void AddScoreBonusTower(int number){
		if(number > 0){
			if(number == 3){
				mScore += 800;
				mHUD.ShowScoreRecieveFX(800,JalleTix_Manager.Instance.Localization.GetText("Stones03"));
			}
			
			if(number == 2){
				mScore += 400;
				mHUD.ShowScoreRecieveFX(400,JalleTix_Manager.Instance.Localization.GetText("Stones02"));
			}
			
			if(number == 1){
				mScore += 200;
				mHUD.ShowScoreRecieveFX(200,JalleTix_Manager.Instance.Localization.GetText("Stones01"));
			}
		}
	}


	//Used when level =! from playmaker
	public void EditIncreaseSpeed(){
		// Changes the current level's table entry by 0.1 and applies it at once; only levels 0 to
		// 2 are saved to PlayerPrefs, under keys Speed0 to Speed2.
		Speeds[currentSpeedLevel] += 0.1f;
		HM.movement.walkSpeed = Speeds[currentSpeedLevel];
		currentSpeedLevelValue = Speeds[currentSpeedLevel];
		if(currentSpeedLevel == 0 ){
			PlayerPrefs.SetFloat("Speed0",Speeds[0]);
		}
			
		if(currentSpeedLevel == 1 ){
			PlayerPrefs.SetFloat("Speed1",Speeds[1]);
		}

		if(currentSpeedLevel == 2 ){
			PlayerPrefs.SetFloat("Speed2",Speeds[2]);
		}
	}

	//Used when level =! from playmaker
	public void EditDecreaseSpeed(){
		// Mirror of EditIncreaseSpeed: lowers the entry by 0.1, applies it, and saves only levels
		// 0 to 2.
		Speeds[currentSpeedLevel] -= 0.1f;
		HM.movement.walkSpeed = Speeds[currentSpeedLevel];
		currentSpeedLevelValue = Speeds[currentSpeedLevel];
		if(currentSpeedLevel == 0 ){
			PlayerPrefs.SetFloat("Speed0",Speeds[0]);
		}
			
		if(currentSpeedLevel == 1 ){
			PlayerPrefs.SetFloat("Speed1",Speeds[1]);
		}
		
		if(currentSpeedLevel == 2 ){
			PlayerPrefs.SetFloat("Speed2",Speeds[2]);
		}
	}
	
	public void ActivateBonus(HeroControl.BonusItems bonusType){
		Debug.Log("Entra a activar: "+bonusType);
		// None and Count are excluded because Count is not a real bonus.
		if(bonusType != HeroControl.BonusItems.None && bonusType != HeroControl.BonusItems.Count){
			Debug.Log("Vale por activar: "+bonusType);
			// Every power is deactivated first, so at most one power from these calls is active
			// after a new one starts.
			UnactivateAllBonus();
			
			// BulletTime, Quicker and LunarGravity have no branch here; only their own DoBonus
			// methods activate them.
			if(bonusType == HeroControl.BonusItems.LongJump){
				DoBonus_LongJump();
			}
			
			if(bonusType == HeroControl.BonusItems.Invulnerability){
				DoBonus_Invulnerability();
			}
			
			if(bonusType == HeroControl.BonusItems.StoneMax){
				DoBonus_StoneMax();
			}

			if(bonusType == HeroControl.BonusItems.StoneFragment){
				DoBonus_StoneFragment();
			}
			
			if(bonusType == HeroControl.BonusItems.MultiplierBonus){
				DoBonus_MultiplierBonus();
			}
			
			if(bonusType == HeroControl.BonusItems.ScoreBonus){
				DoBonus_ScoreBonus();
			}
			
			// The manager's all-kinds check runs after the Archi flags for this bonus are set, so
			// the bonus just collected counts.
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Collector)){
				if(JalleTix_Manager.Instance.HasBeenUsedAllKindBonus()){
					JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_Collector,
							JalleTix_Manager.Instance.Localization.GetText("TrophyTitle15"));
				}
			}
			
			lastBonusTime = Time.timeSinceLevelLoad;
			// The streak counts up here and only ReportHit clears it: 2 collected without a hit
			// grant DopedRunner, and 10 grant MoreBonus.
			CollectedBonusWithNoObstacle+=1;
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_DopedRunner)){
				if(CollectedBonusWithNoObstacle >= 2){
					JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_DopedRunner,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle21"));
				}
			}
			
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_MoreBonus)){
				if(CollectedBonusWithNoObstacle >= 10){
					JalleTix_Manager.Instance.WinAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_MoreBonus,
								JalleTix_Manager.Instance.Localization.GetText("TrophyTitle22"));
				}
			}
		}
	}
	
	/// <summary>
	/// The DoBonus methods set the manager's matching Archi flag, where one exists, before
	/// activating the power.
	/// </summary>
	public void DoBonus_LongJump(){
		JalleTix_Manager.Instance.ArchiBonus_LongJump = true;
		bp_LongJump.Activate();
	}
	
	public void DoBonus_Invulnerability(){
		JalleTix_Manager.Instance.ArchiBonus_Invulnerability = true;
		bp_Invulnerability.Activate();
	}
	
	public void DoBonus_StoneMax(){
		JalleTix_Manager.Instance.ArchiBonus_StoneMax = true;
		bp_StoneMax.Activate();
	}

	public void DoBonus_StoneFragment(){
		JalleTix_Manager.Instance.ArchiBonus_StoneFragment = true;
		bp_StoneFragment.Activate();
	}
	
	public void DoBonus_BulletTime(){
		bp_BulletTime.Activate();
	}
	
	public void DoBonus_Quicker(){
		bp_Quicker.Activate();
	}
	
	public void DoBonus_LunarGravity(){
		bp_LunarGravity.Activate();
	}
	
	public void DoBonus_MultiplierBonus(){
		JalleTix_Manager.Instance.ArchiBonus_MultiplierBonus = true;
		bp_MultiplierBonus.Activate();
	}
	
	public void DoBonus_ScoreBonus(){
		JalleTix_Manager.Instance.ArchiBonus_ScoreBonus = true;
		bp_ScoreBonus.Activate();
	}
	
	/// <summary>
	/// Calls Unactivate on all nine powers, whichever of them are active.
	/// </summary>
	public void UnactivateAllBonus(){
		bp_LongJump.Unactivate();
		bp_Invulnerability.Unactivate();
		bp_StoneMax.Unactivate();
		bp_StoneFragment.Unactivate();
		bp_BulletTime.Unactivate();
		bp_Quicker.Unactivate();
		bp_LunarGravity.Unactivate();
		bp_MultiplierBonus.Unactivate();
		bp_ScoreBonus.Unactivate();
	}
	
	
	/// <summary>
	/// The completion delegate hides the effect's renderer once the clip ends.
	/// </summary>
	public void PlayCollectBonusItem(){
		BonusCollectFX.animationCompleteDelegate = FXCompleteDelegate_Drop;
		 BonusCollectFX.renderer.enabled = true;
		BonusCollectFX.Play("GetBonus");
	}
	
	public void PlayCollectStoneFragmentItem(){
		BonusCollectFX.animationCompleteDelegate = FXCompleteDelegate_Drop;
		 BonusCollectFX.renderer.enabled = true;
		BonusCollectFX.Play("GetStoneFragment");
		
		if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(sndGetStone,0.5f);
		}
	}
	
	/// <summary>
	/// Uses the FSM count, not the cache: below 3 it plays the effect in the next empty slot and
	/// increments the FSM count (for example 1 plays on StoneFX_2 and gives 2); at 3 it gives a
	/// flat 300 points instead.
	/// </summary>
	public void PlayGiveStone(){
		int numStonesCurrent = mFSM.FsmVariables.GetFsmInt("CurrentStones").Value;
		
		if(numStonesCurrent < 3){
			if(numStonesCurrent == 0){
				StoneFX_1.animationCompleteDelegate = FXCompleteDelegate_Give;
				StoneFX_1.renderer.enabled = true;
				StoneFX_1.Play("GiveStone");
			}
			
			if(numStonesCurrent == 1){
				StoneFX_2.animationCompleteDelegate = FXCompleteDelegate_Give;
				StoneFX_2.renderer.enabled = true;
				StoneFX_2.Play("GiveStone");
			}
			
			if(numStonesCurrent == 2){
				StoneFX_3.animationCompleteDelegate = FXCompleteDelegate_Give;
				StoneFX_3.renderer.enabled = true;
				StoneFX_3.Play("GiveStone");
			}
			
			mFSM.FsmVariables.GetFsmInt("CurrentStones").Value+=1;
		}else{//es 3
			AddFullStoneScore();
		}
		HM.UpdateAnimsState();
		
		// Skipped on the first call after Start; later calls play the level-up sound 0.4 s later.
		if(FirstGravelPitArrive){
			StartCoroutine("TimeToPlayLevelUpSND");
		}
		
		FirstGravelPitArrive = true;
	}
	
	/// <summary>
	/// Plays on the slot after the cached count (a cache of 1 plays StoneFX_2). The completion
	/// delegate calls CheckStones, so visuals and multiplier update when the clip ends. With a
	/// cache of 3, no slot plays but the sound still does.
	/// </summary>
	public void PlayGetStone(){
		
		StoneFX_1.animationCompleteDelegate = FXCompleteDelegate_Get;
		StoneFX_2.animationCompleteDelegate = FXCompleteDelegate_Get;
		StoneFX_3.animationCompleteDelegate = FXCompleteDelegate_Get;
		
		int numStonesCurrent = numOfCurrentStones + 1;
		
		if(numStonesCurrent == 1){
			StoneFX_1.renderer.enabled = true;
			StoneFX_1.Play("GetStone");
		}
		
		if(numStonesCurrent == 2){
			StoneFX_2.renderer.enabled = true;
			StoneFX_2.Play("GetStone");
		}
		
		if(numStonesCurrent == 3){
			StoneFX_3.renderer.enabled = true;
			StoneFX_3.Play("GetStone");
		}
		
		if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(SndGetStone);
		}
	}

	public void PlayDropStone(){
		StoneFX_1.animationCompleteDelegate = FXCompleteDelegate_Drop;
		StoneFX_2.animationCompleteDelegate = FXCompleteDelegate_Drop;
		StoneFX_3.animationCompleteDelegate = FXCompleteDelegate_Drop;
		
		// Uses the cached count from the last CheckStones, so it reflects stones held before the
		// drop.
		int numStonesCurrent = numOfCurrentStones;
		
		// With 3 stones all three slots play, followed by the max drop sound and the max level
		// sound 0.4 s later.
		if(numStonesCurrent == 3){
			StoneFX_1.renderer.enabled = true;
			StoneFX_2.renderer.enabled = true;
			StoneFX_3.renderer.enabled = true;
			
			StoneFX_1.Play("DropStone");
			StoneFX_2.Play("DropStone");
			StoneFX_3.Play("DropStone");
			
			if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(sndDropMax);
			}
			
			StartCoroutine("TimeToPlayLevelUpSND_Max");
		}else{
			// With 1 or 2 stones only those slots play, with the normal drop sound and the delayed
			// level sound.
			if(numStonesCurrent > 0){
				if(JalleTix_Manager.Instance.SndFXEnabled){
					audio.PlayOneShot(sndDrop);
				}
				
				if(numStonesCurrent == 1){
					StoneFX_1.renderer.enabled = true;
					StoneFX_1.Play("DropStone");
					StartCoroutine("TimeToPlayLevelUpSND");
				}
				
				if(numStonesCurrent == 2){
					StoneFX_1.renderer.enabled = true;
					StoneFX_2.renderer.enabled = true;
					StoneFX_1.Play("DropStone");
					StoneFX_2.Play("DropStone");
					StartCoroutine("TimeToPlayLevelUpSND");
				}
				
			}
			
			if(numStonesCurrent == 0){
				//NO FRAGMENT FX, LETS SOUND
				if(JalleTix_Manager.Instance.SndFXEnabled){
					audio.PlayOneShot(sndHitNoStonesLeft,0.7f);
				}
			}
		} 
	}
	
	/// <summary>
	/// Both level sounds wait 0.4 s so they play after the drop sound, and each checks the sound
	/// setting again when it plays.
	/// </summary>
	IEnumerator TimeToPlayLevelUpSND(){
		yield return new WaitForSeconds(0.4f);
		if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(sndDrop_Level);
		}
	}
	
	IEnumerator TimeToPlayLevelUpSND_Max(){
		yield return new WaitForSeconds(0.4f);
		if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(sndDropMax_Level);
		}
	}
	
	
	void FXCompleteDelegate_Drop(tk2dAnimatedSprite sprite, int clipId)    {
       sprite.renderer.enabled = false;
    }
	
	/// <summary>
	/// Hides the effect, then re-syncs stones and multiplier from the FSM once the get animation
	/// ends.
	/// </summary>
	void FXCompleteDelegate_Get(tk2dAnimatedSprite sprite, int clipId)    {
       sprite.renderer.enabled = false;
       CheckStones();
    }
	
	void FXCompleteDelegate_Give(tk2dAnimatedSprite sprite, int clipId)    {
       sprite.renderer.enabled = false;
    }
	
	
	public void ActivateBonusItem(){
		// The FSM stores the bonus collider it touched; that object's BonusRandomDirectlyNoHUD
		// component supplies the bonus type to activate.
		GameObject curOb = mFSM.FsmVariables.GetFsmGameObject("ColliderRandomBonus").Value;
		
		if(curOb != null){
			BonusRandomDirectlyNoHUD bran = curOb.GetComponent<BonusRandomDirectlyNoHUD>();
			if(bran != null){
				PlayCollectBonusItem();
				
				ActivateBonus(bran.mTypeBonus);
			}else{
				Debug.LogError("ItemGetted in HeroControl 1118 null");
			}
		}else{
			Debug.LogError("gop in ColliderRandomBonus in playmaker");
		}
	}
	
	/// <summary>
	/// Rebuilds the multiplier from the FSM stone count.
	/// </summary>
	public void ReCalculateMultiplierBonus(){
		CheckStones();
	}
	
	public void PlayDieSound(){
		if(JalleTix_Manager.Instance.SndFXEnabled){
				audio.PlayOneShot(SndDie);
		}
	}
	
	public AudioClip SndHit;
	public AudioClip SndGetStone;
	public AudioClip SndDie;
	
	public BonusItems mCurrentBonus;
	public BonusItems mOLD_CurrentBonus;
}
