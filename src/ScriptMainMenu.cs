/*
 * Runs the main menu scene. Start authenticates the local score service and the
 * JALTELIOGameCenter, JALTELIOOpenFeint and JALTELIOFacebook wrappers, shows the saved best score,
 * builds the leaderboard list and sets the Facebook toggle from the stored preference. Button
 * handlers hide or show the channel button, then switch scenes, start a game mode, open a service
 * dashboard or show the purchase pop-up. The local authentication callback seeds a default
 * leaderboard on first run and requests the classic and bonus boards. Their load callbacks append
 * entries to the shared localScores list, which GetAndShowScores sorts, trims and turns into rows.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
#pragma warning disable 618

public class ScriptMainMenu : MonoBehaviour
{

	public GameObject ScoreItem;
	public GameObject ScoreItemNoStr;
	public UIScrollList mList;
	public SpriteText txt_BestScore;
	public UIStateToggleBtn tBttF;
	
	//BUY POP UP
	public GameObject BuyPopUp;

	/// <summary>
	/// These are kept as fields so that later button handlers re-authenticate with the same user
	/// objects created in Start.
	/// </summary>
	JALTELIOSocialLocalLocalUser mJALTELIOOpenFeintUser;
	JALTELIOSocialLocalLocalUser mJALTELIOFacebookUser;
	float prevVolume;
	
	List<JALTELIOSocialLocalScore> localScores;

	// Use this for initialization
	void Start ()
	{	
		JalleTix_Manager.Instance.ShowFacebook_preLoginPopUp(true);

		JalleTix_Manager.Instance.MelviFen_ShowBulkyChannelButton ();
		
		JalleTix_SocialSystem.Instance.RegisterActionToCallWhenCompleteAchievement (OnAchievementComplete);

		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.SetEnableByUser (true);
		JALTELIOSocialLocalLocalUser user = new JALTELIOSocialLocalLocalUser ();
		user.userName = "TestUserNameHere";

		// The list must exist before the local Authenticate call below, because that call's
		// callback starts the score loads that append to it.
		localScores = new List<JALTELIOSocialLocalScore> ();
		// Authenticates with a fixed placeholder user name. Its callback is where first-run
		// seeding and score loading begin.
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.Authenticate (user, Done_JalleTixSocialLocal_Authenticate);
	
		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.Authenticate (Social.localUser, Done_JALTELIOGameCenter_Authenticate);

		mJALTELIOOpenFeintUser = new JALTELIOSocialLocalLocalUser ();
		JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.Authenticate (mJALTELIOOpenFeintUser, Done_JALTELIOOpenFeint_Authenticate);	
		
		mJALTELIOFacebookUser = new JALTELIOSocialLocalLocalUser ();
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.RegisterPreLoginDialogCallBack (ShowDialogBeforeLoginFB);
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.Authenticate (mJALTELIOFacebookUser, Done_JALTELIOFacebook_Authenticate);

		// A missing key reads as 0, so a fresh install shows a high score of 0.
		JalleTix_Manager.Instance.Statistics_LocalBestScore = PlayerPrefs.GetInt ("LocalBestScore", 0);
		txt_BestScore.Text = JalleTix_Manager.Instance.Localization.GetText ("HighScore")+" "+JalleTix_Manager.Instance.Statistics_LocalBestScore.ToString ();

		// GetAndShowScores reads localScores[0], so at least one score must already be in the list
		// when this runs.
		GetAndShowScores ();

		// An unset FB_FirstRoot reads as 0, so Facebook is switched on by default until a nonzero
		// value is stored under that key.
		if (PlayerPrefs.GetInt ("FB_FirstRoot",0)==0) {
			Debug.Log("FB First root,showing connect popup");
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.SetEnableByUser(true);
		}

		// The pre-login pop-up is requested with false only when the user has Facebook enabled but
		// no session is active.
		if ((JalleTix_SocialSystem.Instance.JALTELIOFacebook.IsEnableByUser ()) && (!JalleTix_SocialSystem.Instance.JALTELIOFacebook.isLoggedIn ())) {
			JalleTix_Manager.Instance.ShowFacebook_preLoginPopUp (false);			
		}
		
		// Syncs the toggle with the stored preference. BttFChange later compares against these
		// same two state names.
		if (JalleTix_SocialSystem.Instance.JALTELIOFacebook.IsEnableByUser()) {
			tBttF.SetToggleState ("ActiveF");
		} else {
			tBttF.SetToggleState ("UnactiveF");
		}
		
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Escape, which Unity also reports for the Android back key, exits the app from this menu.
		if(Input.GetKeyDown( KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void ButtonMondial_click ()
	{

	}

	public void ButtonInternational_click ()
	{

	}
	public void ButtonLocal_click ()
	{

	}

	public void ButtonMoreGames_click ()
	{
		JalleTix_Manager.Instance.MelviFen_HideBulkyChannelButton ();
		Application.LoadLevel ("MoreGames");

	}

	public void ButtonBulkyChannel_click ()
	{
		// Music stops before the native channel opens. Outside the iOS player, OpenBulkyChannel
		// does nothing, so only the music stops.
		MusicPlayer.Instance.Stop ();
		JALTELIO_BulkyServices.OpenBulkyChannel ();

	}
	void CheckAndEnableMusicAfterMelviFenChannel ()
	{
	}

	public void ButtonOptions_click ()
	{
		JalleTix_Manager.Instance.MelviFen_HideBulkyChannelButton ();
		Application.LoadLevel ("Options");

	}


	public void ButtonPlayBonus_click ()
	{

		JalleTix_Manager.Instance.MelviFen_HideBulkyChannelButton ();
		
		// Without the purchase there is no scene change. The pop-up is shown, and its Buy and Back
		// handlers close it again.
		if (JalleTix_Manager.Instance.isBonusModeBought ()) {
			Destroy (GameObject.Find ("MusicMenus"));
			// The mode is stored on the shared manager before the scene load. ButtonPlay_click
			// does the same with Classic.
			JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
			Application.LoadLevel ("LoadingPRE");
		} else {
			BuyPopUp.SetActiveRecursively (true);
		}

		
	}

	public void ButtonPlay_click ()
	{
		Destroy (GameObject.Find ("MusicMenus"));
		JalleTix_Manager.Instance.MelviFen_HideBulkyChannelButton ();
		JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Classic;
		Application.LoadLevel ("LoadingPRE");

	}

	public void ButtonTropy_click ()
	{
		JalleTix_Manager.Instance.MelviFen_HideBulkyChannelButton ();
		Application.LoadLevel ("TrophiesMenu");
		
		
	}

	public void ButtonOpenFeint_click ()
	{

		JalleTix_Manager.Instance.MelviFen_ShowBulkyChannelButton ();
		JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.SetEnableByUser (true);
		
		Debug.Log ("VA a autenticar en OF ");
		// The dashboard opens only when authentication succeeds; on failure the lambda only logs.
		JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.Authenticate (mJALTELIOOpenFeintUser, (hResult) => {
			Debug.Log ("LLego a hResult: " + hResult);
			if (hResult) {
				JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.ShowDashboardUI ();
				Done_JALTELIOOpenFeint_Authenticate (hResult);
			}
		});

	}
	public void ButtonGameCenter_click ()
	{

		JalleTix_Manager.Instance.MelviFen_ShowBulkyChannelButton ();
		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.SetEnableByUser(true);
		
		// Follows the same pattern as the OpenFeint button: enable, authenticate with Unity's
		// Social.localUser, and open the leaderboard UI only on success.
		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.Authenticate(Social.localUser, (hResult) => {
			if(hResult)
			{
				JalleTix_SocialSystem.Instance.JALTELIOGameCenter.ShowLeaderboardUI();
				Done_JALTELIOGameCenter_Authenticate(hResult);
			}
		});
	
	}

	void LaunchGameCenter()
	{
		
		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.ShowLeaderboardUI();
	}


	/// <summary>
	/// Acts on the toggle's new state name. UnactiveF disables Facebook and logs out, ActiveF
	/// enables it and authenticates with the stored user object, and any other name does nothing.
	/// </summary>
	public void BttFChange ()
	{
		if (tBttF.StateName== "UnactiveF") {
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.SetEnableByUser(false);
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.LogOut();
		} else if (tBttF.StateName== "ActiveF") {
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.SetEnableByUser(true);
			JalleTix_SocialSystem.Instance.JALTELIOFacebook.Authenticate(mJALTELIOFacebookUser, Done_JALTELIOFacebook_Authenticate);
		}
		
	}
	
	//BUY POP UP
	public void Buy_Buy_Click ()
	{

		JalleTix_Manager.Instance.MelviFen_ShowBulkyChannelButton ();
		// The purchase runs natively and only on iOS. The pop-up closes at once without waiting
		// for a result, and the next press of Play Bonus checks isBonusModeBought again.
		JALTELIO_BulkyServices.buyItemDirectly ();
		BuyPopUp.SetActiveRecursively (false);
	}
	
	public void Buy_Back_Click ()
	{
		JalleTix_Manager.Instance.MelviFen_ShowBulkyChannelButton ();
		BuyPopUp.SetActiveRecursively (false);
	}
	
	//END POP UP

	/// <summary>
	/// Retrieves the scores to show in the list
	/// </summary>
	private void GetAndShowScores ()
	{
		//Setting a default value
		int TopScoresShow = 21;

		int lastScore = -1;
		int listID = -1;

		// mLastScore holds the most recent score; any row with an equal value gets highlighted.
		if (PlayerPrefs.HasKey ("mLastScore")) {
			lastScore = PlayerPrefs.GetInt ("mLastScore");
		}

		// The parameters are declared as (y, x), so comparing x to y sorts in descending order:
		// 500, 900, 700 become 900, 700, 500.
		localScores.Sort (delegate(JALTELIOSocialLocalScore y, JALTELIOSocialLocalScore x) {
			return x.value.CompareTo (y.value);
		});

		// Keeps at most the top 21. For example, 30 merged entries lose indices 21 through 29.
		if (localScores.Count > TopScoresShow)
			localScores.RemoveRange (TopScoresShow, localScores.Count - TopScoresShow);

		GameObject score = (GameObject)Instantiate (ScoreItem);
		ScoreItemRefs mScoreRefs = score.GetComponent<ScoreItemRefs> ();

		// The first row is built separately from localScores[0] and always hides its strip.
		mScoreRefs.SetData ("1 - " + localScores [0].userID, localScores [0].value.ToString (), true);

		if (lastScore == localScores [0].value) {
			mScoreRefs.Highlight ();
			listID = 1;
		}

		mList.AddItem (score);
				
		// count is the zero-based index of the current entry, so the shown rank is count + 1. The
		// strip is hidden on even count, which means ranks 3, 5 and so on hide it, like rank 1,
		// while ranks 2, 4 and 6 show it.
		int count = 1;
		// GetRange(1, Count - 1) skips the entry already shown. With a single score the range is
		// empty and the loop does not run.
		foreach (JALTELIOSocialLocalScore sc in localScores.GetRange (1, localScores.Count - 1)) {
		
			GameObject score2 = (GameObject)Instantiate (ScoreItem);
			ScoreItemRefs mScoreRefs2 = score2.GetComponent<ScoreItemRefs> ();
			bool hideStrip = false;
		
			if (count % 2 == 0) {
				hideStrip = true;
			}
		
			mScoreRefs2.SetData ((count + 1).ToString () + " - " + sc.userID, sc.value.ToString (), hideStrip);
			// When several rows equal lastScore, all of them are highlighted and listID ends on
			// the lowest-ranked one.
			if (lastScore == sc.value) {
				mScoreRefs2.Highlight ();
				listID = count + 1;
			}
		
			mList.AddItem (score2);
			count++;
		}
		
		
		if (listID != -1) {
			// The scroll position is the rank divided by 21 whatever the row count: rank 7 gives
			// 7/21 ≈ 0.333.
			float scrollPos = listID/(float)TopScoresShow;	
			Debug.Log("lsListID "+listID+" d "+TopScoresShow+"="+scrollPos);
			mList.ScrollListTo(scrollPos);
		}

		

	}
	#region DoneCallBacks

	void Done_JalleTixSocialLocal_Authenticate (bool result)
	{	
		Debug.Log ("JalleTixSocialLocal Done autenthicate: " + result);
				
		// The flag is written before seeding, so the twenty-one default entries are added once per
		// stored preferences. This seeding, and the loads after it, run whether the result is true
		// or false.
		if (!PlayerPrefs.HasKey ("LS_firstRoot_1")) {

			PlayerPrefs.SetInt ("LS_firstRoot_1", 1);
			//Report initial scores

			string dbLeader = JalleTix_SocialSystem.Instance.LeaderboardsID_JALTELIOSocialLocal [JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC.id];

			 
			// The seed values come in descending order and all go to the local ID of the classic
			// leaderboard, which is looked up by LEADERSBOARD_CLASSIC's id.
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				19569, 
				dbLeader,
				"QT");
			
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				17546, 
				dbLeader,
				"Ferran");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				16592, 
				dbLeader,
				"Teodor");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				13524, 
				dbLeader,
				"Anselm");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				11758, 
				dbLeader,
				"Piers");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				11632, 
				dbLeader,
				"Nils");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				10897, 
				dbLeader,
				"Arvo");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				9112, 
				dbLeader,
				"Rupert");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				7107, 
				dbLeader,
				"CorentinK");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				4021, 
				dbLeader,
				"Lucan");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				3513, 
				dbLeader,
				"Oskar");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				2541, 
				dbLeader,
				"Emeric");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				2378, 
				dbLeader,
				"Tobias");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				2154, 
				dbLeader,
				"I");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				1974, 
				dbLeader,
				"DARE");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				1872, 
				dbLeader,
				"YOU");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				1549, 
				dbLeader,
				"TO");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				1355, 
				dbLeader,
				"RUN");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				987, 
				dbLeader,
				"LONGER");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				725, 
				dbLeader,
				"THAN");
			
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.AddScoreForFirstRoot (
				578, 
				dbLeader,
				"US");
			

		}

		// Both leaderboards are requested in turn, and each callback appends to localScores, so
		// the merged list mixes classic and bonus values.
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadScores (
			JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC,
			Done_JalleTixSocialLocal_LoadScores_Classic);

		
		
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadScores (
			JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS,
			Done_JalleTixSocialLocal_LoadScores_Bonus);
		
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadAchievements(
			Done_JalleTixSocialLocal_LoadAchievements);
	}
	
	/// <summary>
	/// The foreach casts every IScore to JALTELIOSocialLocalScore and throws InvalidCastException
	/// for any other implementation.
	/// </summary>
	void Done_JalleTixSocialLocal_LoadScores (IScore[] result)
	{
		Debug.Log ("JalleTixSocialLocal Done Load scores: " + result.Length);
		
		foreach(JALTELIOSocialLocalScore score in result) {
			
			Debug.Log("\t\t" + score.userID + ", " + score.leaderboardID + ", " + score.value);
		}
		
		
	}
	
	void Done_JalleTixSocialLocal_ReportScore(bool result)
	{
		Debug.Log ("JalleTixSocialLocal ReportScore: " + result);
	}
	
	void Done_JalleTixSocialLocal_ReportProgress(bool result)
	{
		Debug.Log ("JalleTixSocialLocal ReportProgress: " + result);
	}
	
	void Done_JalleTixSocialLocal_LoadAchievements (IAchievement[] result)
	{
		Debug.Log ("JalleTixSocialLocal Done Load Achievements: " + result.Length);
	}
	/// <summary>
	/// On success, copies the classic leaderboard's scores into localScores and shortens long IDs;
	/// on failure it only logs an error.
	/// </summary>
	void Done_JalleTixSocialLocal_LoadScores_Classic (bool result)
	{

		if (result) {
			Debug.Log ("JalleTixSocialLocal Done Load Scores form Classic: " + JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC.scores.Length);
			foreach (JALTELIOSocialLocalScore score in JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC.scores) {
				Debug.Log (score.userID + " , " + score.value);

				// IDs of 14 or more characters are cut to their first 12, so a 20-character ID
				// keeps 12, while a 13-character ID stays whole. The shortened ID is written onto
				// the object the leaderboard holds.
				if (score.userID.Length > 13) {
					score.userID = score.userID.Substring (0, 12);
				}

				localScores.Add (score);
				
			}
		} else {
			Debug.LogError ("JalleTixSocialLocal Cannot load Scores from Classic");	
		}


	}
	
	
	void Done_JalleTixSocialLocal_LoadScores_Bonus (bool result)
	{


		if (result) {
			Debug.Log ("JalleTixSocialLocal Done Load Scores form onus: " + JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS.scores.Length);
			foreach (JALTELIOSocialLocalScore score in JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS.scores) {

				// Uses the same truncation rule as the classic callback.
				if (score.userID.Length > 13) {
					score.userID = score.userID.Substring (0, 12);
				}


				localScores.Add (score);
				Debug.Log (score.userID + " , " + score.value);
				
			}
		} else {
			Debug.LogError ("JalleTixSocialLocal Cannot load Scores from Bonmns");	
		}
	}
	
	void Done_JALTELIOGameCenter_Authenticate (bool result)
	{
		Debug.Log ("JALTELIOGameCenter Done autenthicate: " + result);
	}
	
	void Done_JALTELIOOpenFeint_Authenticate (bool result)
	{
		
		Debug.Log ("JALTELIOOpenFeint Done autenthicate: " + result);
	}
	
	public void OnAchievementComplete (string AchievementID)
	{
		
		Debug.Log ("VALE por un aviso de unlock: " + AchievementID);
		
	}

	void Done_JALTELIOFacebook_Authenticate (bool result)
	{
		
		Debug.Log ("JALTELIOFacebook Done autenthicate: " + result);
	}
	
	void ShowDialogBeforeLoginFB (int nothing)
	{
		
		Debug.Log ("Vale por mostrar aviso de login");
	}

	#endregion
}
