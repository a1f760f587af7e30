/*
 * MonoBehaviour harness that, on Start, registers an achievement-completion callback and enables
 * and authenticates each backend exposed by JalleTix_SocialSystem.Instance. On-screen buttons then
 * open dashboards, report sample scores and achievements to all backends, and print or share
 * scores. The local backend's authenticate callback chains into loading the classic leaderboard
 * and the achievements, so those loads start only after authentication answers. The Facebook login
 * is deferred: a pre-login dialog callback schedules DoFBLogin three seconds later.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;

public class Test : MonoBehaviour {
	// Use this for initialization
	void Start () {
				
		
		JalleTix_SocialSystem.Instance.RegisterActionToCallWhenCompleteAchievement(OnAchievementComplete);
		
	
		// This must come before Authenticate, because the local platform's Authenticate reads the
		// persisted flag and fails when it is 0.
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.SetEnableByUser(true);
		
		JALTELIOSocialLocalLocalUser user = new JALTELIOSocialLocalLocalUser();
		
		// This name is what ReportScore later stores in each score record.
		user.userName = "TestUserNameHere";
		
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.Authenticate(user,
    		Done_JalleTixSocialLocal_Authenticate);
		
		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.SetEnableByUser(true);

		JalleTix_SocialSystem.Instance.JALTELIOGameCenter.Authenticate(
			Social.localUser, 
			Done_JALTELIOGameCenter_Authenticate);
		
		
		JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.SetEnableByUser(true);

		JALTELIOSocialLocalLocalUser userOF = new JALTELIOSocialLocalLocalUser();
		
		JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.Authenticate(
			userOF, 
			Done_JALTELIOOpenFeint_Authenticate);

		JalleTix_SocialSystem.Instance.JALTELIOFacebook.SetEnableByUser(true);
		
		JALTELIOSocialLocalLocalUser userFacebook = new JALTELIOSocialLocalLocalUser();
		
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.RegisterPreLoginDialogCallBack(ShowDialogBeforeLoginFB);

		JalleTix_SocialSystem.Instance.JALTELIOFacebook.Authenticate( userFacebook, Done_JALTELIOFacebook_Authenticate);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// GUI.Button returns true only for the event in which it is clicked, so each action runs once
	/// per click. Each button is a fixed 100 by 100 pixel rectangle.
	/// </summary>
	void OnGUI(){
		
		if (GUI.Button(new Rect(0f, 0f, 100,100), " GC LEADERBOARD ") ) {
			JalleTix_SocialSystem.Instance.JALTELIOGameCenter.ShowLeaderboardUI();
		}
		
		if (GUI.Button(new Rect(150f, 0f, 100,100), " OF DASHBOARD ") ) {
			JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.ShowDashboardUI();
		}
		
		
		if (GUI.Button(new Rect(10f, 100f, 100,100), " ALL TEST ") ) {
			TESTScores();
		}
		
		
		if (GUI.Button(new Rect(150f, 100f, 100,100), " FB Friend Scores ") ) {
			
			ShowFBScores();
			
		}
		
		
		if (GUI.Button(new Rect(150f, 300f, 100,100), " FB Share ") ) {
			
			ShareOnFB(555777);
			
		}
		

		
	}
	
	/// <summary>
	/// Both loads run from here and start even when result is false.
	/// </summary>
	void Done_JalleTixSocialLocal_Authenticate(bool result) {
		
		Debug.Log ("JalleTixSocialLocal Done autenthicate: " + result);
		
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadScores(JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC, 
     	  Done_JalleTixSocialLocal_LoadScores_Classic);
		
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadAchievements(Done_JalleTixSocialLocal_LoadAchievements);
		
		
		
	}
	
	void Done_JalleTixSocialLocal_LoadScores(IScore[] result) {
		Debug.Log ("JalleTixSocialLocal Done Load scores: " + result.Length );
		
		
		// Each IScore is cast to JALTELIOSocialLocalScore, so an entry of another type throws
		// InvalidCastException.
		foreach (JALTELIOSocialLocalScore score in result) {
			Debug.Log ("\t\t" + score.userID + ", " + score.leaderboardID + ", " + score.value );
		}
		
	}
	
	void Done_JalleTixSocialLocal_ReportScore(bool result) {
		Debug.Log ("JalleTixSocialLocal ReportScore: " + result);
	}
	
	void Done_JalleTixSocialLocal_ReportProgress(bool result) {
		Debug.Log ("JalleTixSocialLocal ReportProgress: " + result);
	}
	
	void Done_JalleTixSocialLocal_LoadAchievements(IAchievement[] result) {
		
		Debug.Log ("JalleTixSocialLocal Done Load Achievements: " + result.Length);
		
	}

	/// <summary>
	/// The bool callback carries no data, so the scores are read straight from
	/// LEADERSBOARD_CLASSIC.scores.
	/// </summary>
	void Done_JalleTixSocialLocal_LoadScores_Classic(bool result) {
		
		if (result) {
			Debug.Log ("JalleTixSocialLocal Done Load Scores form Classic: " + 
       		  JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC.scores.Length );
			
			foreach (IScore s in JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC.scores) {
				Debug.Log (s.userID + " , " + s.value );
			}
			
		} else {
			Debug.LogError ("JalleTixSocialLocal Cannot load Scores from Classic");
		}
		
	}


	void Done_JALTELIOGameCenter_Authenticate(bool result) {
		
		Debug.Log ("JALTELIOGameCenter Done autenthicate: " + result);
		

	}

	void Done_JALTELIOOpenFeint_Authenticate(bool result) {
		
		Debug.Log ("JALTELIOOpenFeint Done autenthicate: " + result);

	}
	
	
	/// <summary>
	/// Registered in Start and called with the ID of the achievement that was completed.
	/// </summary>
	public void OnAchievementComplete(string AchievementID){
		
		Debug.Log ("VALE por un aviso de unlock: " + AchievementID);
	}

	
	/// <summary>
	/// Each click reports two fixed scores, to the classic and bonus boards, and two fixed
	/// achievements through the ToAll methods.
	/// </summary>
	void TESTScores() {
		
		Debug.Log ("LLAMADO A TEST");
		
		JalleTix_SocialSystem.Instance.ReportScoreToAll(88888L, JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC);
		
		JalleTix_SocialSystem.Instance.ReportScoreToAll(89898L, JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS);
		

		
		JalleTix_SocialSystem.Instance.ReportAchievementToAll(	JalleTix_SocialSystem.Instance.ACHIEVEMENTS_NiceWalk	);
		JalleTix_SocialSystem.Instance.ReportAchievementToAll(	JalleTix_SocialSystem.Instance.ACHIEVEMENTS_ProfessionalRunner	);
				
		
	}

	// Compartir score en fb
	void ShareOnFB(int score){
		// The score is appended to the message text, so 555777 gives "Scored new:555777".
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.PostMessageWithDialog
					("http://www.studio.example/", "http://www.studio.example/images/babel-rising-01.jpg",
		 			"Babel Running", "  ", "Scored new:" + score.ToString()
		);

	}
	

	/// <summary>
	/// The int argument is unused. Invoke finds DoFBLogin by its name as a string, so renaming that
	/// method stops the login without a compile error.
	/// </summary>
	void ShowDialogBeforeLoginFB(int nothing){

		Debug.Log ("Vale por mostrar aviso de login y luego hacer login a los 3 segundos");
		
		Invoke("DoFBLogin", 3f);

	}
	
	void DoFBLogin(){
		JalleTix_SocialSystem.Instance.JALTELIOFacebook.DoLogin ();
	}

	void Done_JALTELIOFacebook_Authenticate(bool result)	{
		Debug.Log ("JALTELIOFacebook Done autenthicate: " + result);
		
	}

	void ShowFBScores(){
		
		// Scores print only once FriendsScoresProccesed is true, and each entry is cast to
		// JALTELIOSocialLocalScore.
		if (JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScoresProccesed) {
			foreach(JALTELIOSocialLocalScore score in JalleTix_SocialSystem.Instance.JALTELIOFacebook.FriendsScores){
				Debug.Log("\t\tFB-> " + score.userName + " = " + score.value );
			}
		} else {
			Debug.Log("no FB friends scores processed.");
		}
		
	}

}
