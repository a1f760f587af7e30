/*
 * Builds a persistent singleton that holds every leaderboard and achievement object, plus one
 * dictionary per platform that maps the game's own short name to that platform's id. Awake does
 * all setup in a fixed order: helper GameObjects, then empty lists and dictionaries, then the four
 * platform wrappers, and last each leaderboard and achievement is created, given its short name
 * and registered in every dictionary. Game code reaches it through Instance and calls
 * ReportScoreToAll or ReportAchievementToAll. Those walk the four wrappers in turn and call only
 * the ones the player has enabled and that run on the current device. A single callback, set
 * through RegisterActionToCallWhenCompleteAchievement, is shared state that the local platform's
 * completion handler reads later.
 */
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System;

public class JalleTix_SocialSystem : UnityEngine.MonoBehaviour
{
	//OpenFeint Specific Parameters
	public static string	OpenFeint_APP_NAME 				= 	"Babel Running";
	/// <summary>
	/// The OpenFeint settings are public statics, so other code can read them without an instance
	/// and before Awake has run; no method in this class reads them.
	/// </summary>
	public static string	OpenFeint_APP_CLIENT_ID 		= 	"YOUR_OPENFEINT_CLIENT_ID";
	public static string	OpenFeint_APP_KEY 				= 	"YOUR_OPENFEINT_APP_KEY";
	public static string	OpenFeint_APP_SECRET_KEY 		= 	"YOUR_OPENFEINT_APP_SECRET_KEY";
	public static string	OpenFeint_APP_ID 				= 	"YOUR_OPENFEINT_APP_ID";
	public static int  		OpenFeint_APP_UI_ORIENTATION	= 	3;

	//Facebook
	public static string	Facebook_APP_ID		 			= 	"YOUR_FACEBOOK_APP_ID";
    /// <summary>
    /// The Facebook settings are also static, and no method in this class reads them.
    /// </summary>
    public static string 	Facebook_APP_SECRET				=	"YOUR_FACEBOOK_APP_SECRET";


	//The Achievements and Leaderboards Objects (_V2)
	public ILeaderboard 	LEADERSBOARD_CLASSIC;
	/// <summary>
	/// Both leaderboard fields stay null until Awake assigns them from CreateLeaderboard. The same
	/// object is also held in mLeaderboardsList, so changing its id through the field changes what
	/// GetLeaderboardByID matches.
	/// </summary>
	public ILeaderboard 	LEADERSBOARD_BONUS;
	/// <summary>
	/// Every achievement field is filled in Awake from CreateAchievement and is null before that.
	/// Each one is the same object that sits in mAchievementsList, so ReportAchievementToAll and
	/// HasAchievement can be given either the field or the result of GetAchievementByID.
	/// </summary>
	public IAchievement 	ACHIEVEMENTS_NiceWalk;
	public IAchievement 	ACHIEVEMENTS_ObstacleRace;
	public IAchievement 	ACHIEVEMENTS_LongRun;
	public IAchievement 	ACHIEVEMENTS_ANeverEndingRoad;
	public IAchievement 	ACHIEVEMENTS_Deft;
	public IAchievement 	ACHIEVEMENTS_Survivor;
	public IAchievement 	ACHIEVEMENTS_Obstinate;
	public IAchievement 	ACHIEVEMENTS_Ungodly;
	public IAchievement 	ACHIEVEMENTS_Jonah;
	public IAchievement 	ACHIEVEMENTS_LongDistanceRunner;
	public IAchievement 	ACHIEVEMENTS_MarathonRunner;
	public IAchievement 	ACHIEVEMENTS_HigherAndHigher;
	public IAchievement 	ACHIEVEMENTS_Infidel;
	public IAchievement 	ACHIEVEMENTS_ProfessionalRunner;
	public IAchievement 	ACHIEVEMENTS_Collector;
	public IAchievement 	ACHIEVEMENTS_Persevering;
	public IAchievement 	ACHIEVEMENTS_Unweary;
	public IAchievement 	ACHIEVEMENTS_Tough;
	public IAchievement 	ACHIEVEMENTS_OnTheRoadAgain;
	public IAchievement 	ACHIEVEMENTS_Stakhanovist;
	public IAchievement 	ACHIEVEMENTS_DopedRunner;
	public IAchievement 	ACHIEVEMENTS_MoreBonus;
	public IAchievement 	ACHIEVEMENTS_DontTouchAnything;

	//Local List of Platforms
	public JALTELIOSocialLocalPlatform 		JalleTixSocialLocal;
	/// <summary>
	/// Awake creates the four wrappers fresh each time it runs. The report methods test each
	/// wrapper with IsEnableByUser and RunOnThisPlatform before every call, so a wrapper that is
	/// off or foreign to the device is simply skipped.
	/// </summary>
	public JALTELIOGameCenterPlatform 		JALTELIOGameCenter;
	public JALTELIOOpenFeintPlatform 		JALTELIOOpenFeint;
	public JALTELIOFacebookPlatform 			JALTELIOFacebook;

	//Objects
	public List<IAchievement> 			mAchievementsList;
	/// <summary>
	/// Both lists hold objects in creation order, with no duplicate check. The ByID lookups scan
	/// them from the front and return the first object whose id matches.
	/// </summary>
	public List<ILeaderboard> 			mLeaderboardsList;

	//Platform Dictionaries...
	public Dictionary<string, string>	AchievementsID_JALTELIOSocialLocal;
	/// <summary>
	/// Each dictionary maps a short name such as "NiceWalk" to one platform's id. Dictionary.Add
	/// throws ArgumentException on a key that is already present, so reusing a short name makes
	/// Awake stop at that registration and leaves every later object unset.
	/// </summary>
	public Dictionary<string, string>	AchievementsID_GameCenter;
	public Dictionary<string, string>	AchievementsID_OpenFeint;
	public Dictionary<string, string>	AchievementsID_Facebook;
	public Dictionary<string, string>	AchievementsID_Kongregate;

	/// <summary>
	/// The leaderboard dictionaries follow the same rule and are keyed by "Classic" and "Bonus".
	/// </summary>
	public Dictionary<string, string>	LeaderboardsID_JALTELIOSocialLocal;
	public Dictionary<string, string>	LeaderboardsID_GameCenter;
	public Dictionary<string, string>	LeaderboardsID_OpenFeint;
	public Dictionary<string, string>	LeaderboardsID_Facebook;
	public Dictionary<string, string>	LeaderboardsID_Kongregate;

	// Instance..
	private static 	JalleTix_SocialSystem mInstance;
	
	//Accesors
	public static JalleTix_SocialSystem Instance
	{
		// The lookup is lazy and runs at most until one instance is cached: first the cached
		// field, then a search of the scene, then a prefab loaded from Resources. For the last
		// step, a prefab named JalleTix_SocialSystem_Prefab must exist in a Resources folder and
		// carry this component. Instantiating an active prefab runs its Awake at once, so the
		// instance that is returned already has its lists, dictionaries and fields filled.
		get
		{
			//Auto Instance
			if (mInstance == null)
			{
				//See if already on scene
				mInstance = FindObjectOfType(typeof(JalleTix_SocialSystem)) as JalleTix_SocialSystem;
				if (mInstance == null)
				{
					//Your Prefab + Holder script (this one)
					UnityEngine.GameObject n = Instantiate( UnityEngine.Resources.Load("JalleTix_SocialSystem_Prefab") ) as UnityEngine.GameObject;
						// The component found here is cached in mInstance, so later reads of
						// Instance return it straight away without searching or instantiating
						// again.
						mInstance = n.GetComponent<JalleTix_SocialSystem>();
				}
			}
			return mInstance;
		}
	}

	//Devel Usage
	private Action<string> mCallWhenCompleteAchievement;

	/// <summary>
	/// Marking the object with DontDestroyOnLoad keeps this object, and the state that Awake
	/// builds, alive across scene loads. The order of the steps below matters: the lists and
	/// dictionaries must exist before any Create or Register call, because those calls add to them.
	/// </summary>
	void Awake()
	{
		//Become Alive
		DontDestroyOnLoad (gameObject);

		//Native to Unity Script Helper. ImpExp Commands are executed from here
		//Needs a GameObjectName the instance of NativeToUnity.cs to route the callbacks correcly
		//Needs MethodName to route the callbacks correcly
		UnityEngine.GameObject iNativeUnityManager = new UnityEngine.GameObject("NativeUnityManager");
		// Both helper objects are created by name and kept across scene loads as well.
		// AddComponent is given a type name as a string and resolves it at run time.
		iNativeUnityManager.AddComponent( "NativeToUnity" );
		DontDestroyOnLoad (iNativeUnityManager);

		UnityEngine.GameObject iFacebookManager = new UnityEngine.GameObject("FacebookManager");
		iFacebookManager.AddComponent( "FacebookManager" );
		DontDestroyOnLoad (iFacebookManager);

		// These lists must be created before the first CreateLeaderboard or CreateAchievement call
		// below, since both methods add to them.
		mAchievementsList  = 	new List<IAchievement>();
		mLeaderboardsList  = 	new List<ILeaderboard>();
		
		// Each Register method below adds to one of these dictionaries, so all ten must be created
		// before the first registration.
		AchievementsID_JALTELIOSocialLocal									= 	new 	Dictionary<string, string>();
		AchievementsID_GameCenter										= 	new 	Dictionary<string, string>();
		AchievementsID_OpenFeint										= 	new 	Dictionary<string, string>();
		AchievementsID_Facebook											= 	new 	Dictionary<string, string>();
		AchievementsID_Kongregate										= 	new 	Dictionary<string, string>();

		LeaderboardsID_JALTELIOSocialLocal									= 	new 	Dictionary<string, string>();
		LeaderboardsID_GameCenter										= 	new 	Dictionary<string, string>();
		LeaderboardsID_OpenFeint										= 	new 	Dictionary<string, string>();
		LeaderboardsID_Facebook											= 	new 	Dictionary<string, string>();
		LeaderboardsID_Kongregate										= 	new 	Dictionary<string, string>();

		//The Social Services..
		JalleTixSocialLocal												= 	new 	JALTELIOSocialLocalPlatform();
		// The wrappers exist from the end of Awake on. A report made before this object has woken
		// would find these fields null.
		JALTELIOGameCenter													= 	new 	JALTELIOGameCenterPlatform();
		JALTELIOOpenFeint													= 	new 	JALTELIOOpenFeintPlatform();
		JALTELIOFacebook														= 	new 	JALTELIOFacebookPlatform();

		//Leaderboards
		{
			// tID is the one key that ties everything together. It becomes the leaderboard's id
			// and the key in each platform dictionary. Later, ReportScoreToAll hands tL.id, this
			// same string, to every wrapper, so all of these must use exactly the same spelling.
			string tID	= "Classic" ;

			// The id is set only after CreateLeaderboard has returned and added the object to the
			// list. Because the list holds this same object, GetLeaderboardByID("Classic") finds
			// it once the next line has run.
			LEADERSBOARD_CLASSIC										= 	CreateLeaderboard();
			LEADERSBOARD_CLASSIC.id 									= 	tID;
			RegisterLeaderboardID_JALTELIOSocialLocal( 	tID , "JALTELIOSocialLocal_L_Classic" );
			RegisterLeaderboardID_GameCenter( 		tID , "com.melvifen.babrun.024" );
			RegisterLeaderboardID_OpenFeint( 		tID , "1003346" );
			// Facebook also gets an entry, so every leaderboard has a key in each of the four
			// dictionaries registered here.
			RegisterLeaderboardID_Facebook( 		tID , "NotUsed_Classic" );
		}

		{
			// The Bonus leaderboard follows the same four steps under its own key. A second
			// leaderboard with the key "Classic" would throw at the first Register call.
			string tID	= "Bonus" ;
			
			LEADERSBOARD_BONUS											= 	CreateLeaderboard();
			LEADERSBOARD_BONUS.id 										= 	tID;
			RegisterLeaderboardID_JALTELIOSocialLocal( 	tID , "JALTELIOSocialLocal_L_Bonus" );
			RegisterLeaderboardID_GameCenter( 		tID , "com.melvifen.babrun.025" );
			RegisterLeaderboardID_OpenFeint( 		tID , "1003366" );
			RegisterLeaderboardID_Facebook( 		tID , "NotUsed_Bonus" );
		}

		//Primitive Achievements	_V2
		string tAchievementID;

		// Each achievement block repeats one pattern: set the short name, create the object, give
		// it that name as its id, and register it in the four dictionaries. A new achievement
		// needs its own field and a block like this one with a short name that is not already
		// used.
		tAchievementID		= "NiceWalk";			
		ACHIEVEMENTS_NiceWalk 											= 	CreateAchievement();
		// Assigning the id here, after creation, is what makes GetAchievementByID("NiceWalk") find
		// this object in mAchievementsList.
		ACHIEVEMENTS_NiceWalk.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_NiceWalk" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.001" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392492" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_NiceWalk" );

		tAchievementID		= "ObstacleRace";			
		ACHIEVEMENTS_ObstacleRace										= 	CreateAchievement();
		ACHIEVEMENTS_ObstacleRace.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_ObstacleRace" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.002" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392502" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_ObstacleRace" );

		tAchievementID		= "LongRun";			
		ACHIEVEMENTS_LongRun											= 	CreateAchievement();
		ACHIEVEMENTS_LongRun.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_LongRun" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.003" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392512" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_LongRun" );

		tAchievementID		= "ANeverEndingRoad";			
		ACHIEVEMENTS_ANeverEndingRoad									= 	CreateAchievement();
		ACHIEVEMENTS_ANeverEndingRoad.id 								= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_ANeverEndingRoad" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.004" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392522" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_ANeverEndingRoad" );

		tAchievementID		= "Deft";			
		ACHIEVEMENTS_Deft												= 	CreateAchievement();
		ACHIEVEMENTS_Deft.id 											= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Deft" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.005" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392532" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Deft" );

		tAchievementID		= "Survivor";			
		ACHIEVEMENTS_Survivor											= 	CreateAchievement();
		ACHIEVEMENTS_Survivor.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Survivor" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.006" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392542" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Survivor" );
	
		tAchievementID		= "Obstinate";			
		ACHIEVEMENTS_Obstinate											= 	CreateAchievement();
		ACHIEVEMENTS_Obstinate.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Obstinate" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.007" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392552" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Obstinate" );

		tAchievementID		= "Ungodly";			
		ACHIEVEMENTS_Ungodly											= 	CreateAchievement();
		ACHIEVEMENTS_Ungodly.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Ungodly" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.008" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392562" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Ungodly" );

		tAchievementID		= "Jonah";			
		ACHIEVEMENTS_Jonah												= 	CreateAchievement();
		ACHIEVEMENTS_Jonah.id 											= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Jonah" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.009" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392572" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Jonah" );

		tAchievementID		= "LongDistanceRunner";			
		ACHIEVEMENTS_LongDistanceRunner									= 	CreateAchievement();
		ACHIEVEMENTS_LongDistanceRunner.id 								= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_LongDistanceRunner" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.010" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392582" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_LongDistanceRunner" );

		tAchievementID		= "MarathonRunner";			
		ACHIEVEMENTS_MarathonRunner										= 	CreateAchievement();
		ACHIEVEMENTS_MarathonRunner.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_MarathonRunner" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.011" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392592" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_MarathonRunner" );

		tAchievementID		= "HigherAndHigher";			
		ACHIEVEMENTS_HigherAndHigher									= 	CreateAchievement();
		ACHIEVEMENTS_HigherAndHigher.id 								= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_HigherAndHigher" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.012" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392602" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_HigherAndHigher" );

		tAchievementID		= "Infidel";			
		ACHIEVEMENTS_Infidel											= 	CreateAchievement();
		ACHIEVEMENTS_Infidel.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Infidel" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.013" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392612" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Infidel" );

		tAchievementID		= "ProfessionalRunner";			
		ACHIEVEMENTS_ProfessionalRunner									= 	CreateAchievement();
		ACHIEVEMENTS_ProfessionalRunner.id 								= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_ProfessionalRunner" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.014" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392622" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_ProfessionalRunner" );

		tAchievementID		= "Collector";			
		ACHIEVEMENTS_Collector											= 	CreateAchievement();
		ACHIEVEMENTS_Collector.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Collector" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.015" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392632" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Collector" );

		tAchievementID		= "Persevering";			
		ACHIEVEMENTS_Persevering										= 	CreateAchievement();
		ACHIEVEMENTS_Persevering.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Persevering" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.016" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392642" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Persevering" );

		tAchievementID		= "Unweary";			
		ACHIEVEMENTS_Unweary											= 	CreateAchievement();
		ACHIEVEMENTS_Unweary.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Unweary" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.017" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392652" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Unweary" );

		tAchievementID		= "Tough";			
		ACHIEVEMENTS_Tough												= 	CreateAchievement();
		ACHIEVEMENTS_Tough.id 											= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Tough" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.018" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392662" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Tough" );
		
		tAchievementID		= "OnTheRoadAgain";			
		ACHIEVEMENTS_OnTheRoadAgain										= 	CreateAchievement();
		ACHIEVEMENTS_OnTheRoadAgain.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_OnTheRoadAgain" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.019" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392672" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_OnTheRoadAgain" );

		tAchievementID		= "Stakhanovist";			
		ACHIEVEMENTS_Stakhanovist										= 	CreateAchievement();
		ACHIEVEMENTS_Stakhanovist.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_Stakhanovist" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.020" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392682" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_Stakhanovist" );

		tAchievementID		= "DopedRunner";			
		ACHIEVEMENTS_DopedRunner										= 	CreateAchievement();
		ACHIEVEMENTS_DopedRunner.id 									= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_DopedRunner" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.021" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1392692" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_DopedRunner" );

		tAchievementID		= "MoreBonus";			
		ACHIEVEMENTS_MoreBonus											= 	CreateAchievement();
		ACHIEVEMENTS_MoreBonus.id 										= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_MoreBonus" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.022" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1393472" );
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_MoreBonus" );

		tAchievementID		= "DontTouchAnything";			
		ACHIEVEMENTS_DontTouchAnything									= 	CreateAchievement();
		ACHIEVEMENTS_DontTouchAnything.id 								= 	tAchievementID;
		RegisterAchievementID_JALTELIOSocialLocal( 	tAchievementID , "JALTELIOSocialLocal_A_DontTouchAnything" );
		RegisterAchievementID_GameCenter( 		tAchievementID , "com.melvifen.babrun.023" );
		RegisterAchievementID_OpenFeint( 		tAchievementID , "1393482" );
		// When this last registration returns, every leaderboard and achievement field is non-null
		// and every short name has an entry in each of the four dictionaries filled here.
		RegisterAchievementID_Facebook( 		tAchievementID , "FBA_DontTouchAnything" );
	}

    /*###########################################*/
    /*###########################################*/
    /*## Start / Update                        ##*/
    /*###########################################*/
    /*###########################################*/

    // Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}


    /*###########################################*/
    /*###########################################*/
    /*## System Methods                        ##*/
    /*###########################################*/
    /*###########################################*/
    public string GetSystemVersion()
	{
		// This is a fixed literal returned as is, not read from build settings.
		return "0.5";	//E.g: 0.1s, 0.2s, 1.0r, 1.0
	}


    /*###########################################*/
    /*###########################################*/
    /*## Information Exchange @ All Platforms  ##*/
    /*###########################################*/
    /*###########################################*/
    public void ReportAchievementToAll (IAchievement tA)
	{
		// Only achievements whose completed flag is false are sent. This method never sets that
		// flag itself, so it repeats the send on each call until something else marks tA
		// completed. A null tA, such as a missed GetAchievementByID result, throws a
		// NullReferenceException here.
		if (tA.completed == false)
		{
			//Single Platforms cascade processing
			if (JalleTixSocialLocal.IsEnableByUser() && JalleTixSocialLocal.RunOnThisPlatform())
			{
				// The value 100 reports the achievement as fully done, using its short name. The
				// first callback ignores the result. The second receives a string and is the only
				// place where the registered completion callback fires, so that callback runs only
				// when the local platform is enabled, runs on this device and calls back.
				JalleTixSocialLocal.ReportAchievement(tA.id, 100d,
					(bool result) => { },
					(string resultMsn) =>
					{
						// The completion callback is optional, so a null check guards the call. It
						// receives the short name, for example "NiceWalk", not a platform id.
						if (mCallWhenCompleteAchievement != null)
						{
							mCallWhenCompleteAchievement(tA.id);
						}
						UnityEngine.Debug.Log("Called OnCompleteAchievement");
					});
			}

			// Game Center receives the same short name and 100 value. Its callback only logs the
			// outcome, so a failed report is not retried here.
			if (JALTELIOGameCenter.IsEnableByUser() && JALTELIOGameCenter.RunOnThisPlatform())
			{
				JALTELIOGameCenter.ReportProgress(tA.id, 100d, (bool result) =>
				{
					if (result)
						UnityEngine.Debug.Log("GameCenter: Reported Complete Achievement");
					else
						UnityEngine.Debug.LogError("GameCenter:  Complete Achievement Could not be reported");
				});
			}

			// Each platform is tested on its own. A disabled or foreign platform never stops the
			// platforms after it from being called.
			if (JALTELIOOpenFeint.IsEnableByUser() && JALTELIOOpenFeint.RunOnThisPlatform())
			{
				JALTELIOOpenFeint.ReportProgress(tA.id, 100d, (bool result) =>
				{
					if (result)
						UnityEngine.Debug.Log("JALTELIOOpenFeint: Reported Complete Achievement");
					else
						UnityEngine.Debug.LogError("JALTELIOOpenFeint:  Complete Achievement Could not be reported");
				});
			}

			// Facebook is handled last in the cascade and, like the others, only logs success or
			// failure.
			if (JALTELIOFacebook.IsEnableByUser() && JALTELIOFacebook.RunOnThisPlatform())
			{
				JALTELIOFacebook.ReportProgress(tA.id, 100d, (bool result) =>
				{
					if (result)
						UnityEngine.Debug.Log("JALTELIOFacebook: Reported Complete Achievement");
					else
						UnityEngine.Debug.LogError("JALTELIOFacebook:  Complete Achievement Could not be reported");
				});
			}
        }
    }

	/// <summary>
	/// Unlike achievements, scores have no guard. Every call sends the score to each enabled
	/// platform under the leaderboard's short name, and every result callback is empty, so failures
	/// go unnoticed. A null tL throws when its id is read.
	/// </summary>
	public void ReportScoreToAll (long score, ILeaderboard tL)
	{
		//Single Platforms cascade processing
		if (JalleTixSocialLocal.IsEnableByUser() && JalleTixSocialLocal.RunOnThisPlatform())
		{
			// The local store is called first. The order only decides the sequence of calls, since
			// none of them waits for another's result.
			JalleTixSocialLocal.ReportScore(score, tL.id, (bool result) => { });
		}

		if (JALTELIOGameCenter.IsEnableByUser() && JALTELIOGameCenter.RunOnThisPlatform())
		{
			JALTELIOGameCenter.ReportScore(score, tL.id, (bool result) => { });
		}

		if (JALTELIOOpenFeint.IsEnableByUser() && JALTELIOOpenFeint.RunOnThisPlatform())
		{
			JALTELIOOpenFeint.ReportScore(score, tL.id, (bool result) => { });
		}

		if (JALTELIOFacebook.IsEnableByUser() && JALTELIOFacebook.RunOnThisPlatform())
		{
			JALTELIOFacebook.ReportScore(score, tL.id, (bool result) => { });
		}
	}


    /*###########################################*/
    /*###########################################*/
    /*##Register Platform Methods  (Obscure)   ###*/
    /*###########################################*/
    /*###########################################*/
    //WARNING - Please dont use these methods. They are exclusive to the Internals.
    //Achievements
    private void RegisterAchievementID_JALTELIOSocialLocal (string id, string platformID)
	{
		// Each Register method forwards to Dictionary.Add on one dictionary, so a short name that
		// is already present throws ArgumentException instead of replacing the old id.
		AchievementsID_JALTELIOSocialLocal.Add (id, platformID);
	}
	
	private void RegisterAchievementID_GameCenter (string id, string platformID)
	{
		AchievementsID_GameCenter.Add (id, platformID);
	}
	
	private void RegisterAchievementID_OpenFeint (string id, string platformID)
	{
		AchievementsID_OpenFeint.Add (id, platformID);
	}
	
	private void RegisterAchievementID_Facebook (string id, string platformID)
	{
		AchievementsID_Facebook.Add (id, platformID);
	}
	
	private void RegisterAchievementID_Kongregate (string id, string platformID)
	{
		AchievementsID_Kongregate.Add (id, platformID);
	}	
	
	//Leaderboards
	private void RegisterLeaderboardID_JALTELIOSocialLocal (string id, string platformID)
	{
		// The leaderboard Register methods follow the same rule: one short name per dictionary,
		// and a duplicate throws.
		LeaderboardsID_JALTELIOSocialLocal.Add (id, platformID);
	}
	
	private void RegisterLeaderboardID_GameCenter (string id, string platformID)
	{
		LeaderboardsID_GameCenter.Add (id, platformID);
	}
	
	private void RegisterLeaderboardID_OpenFeint (string id, string platformID)
	{
		LeaderboardsID_OpenFeint.Add (id, platformID);
	}
	
	private void RegisterLeaderboardID_Facebook (string id, string platformID)
	{
		LeaderboardsID_Facebook.Add (id, platformID);
	}
	
	private void RegisterLeaderboardID_Kongregate (string id, string platformID)
	{
		LeaderboardsID_Kongregate.Add (id, platformID);
	}	


    /*###########################################*/
    /*###########################################*/
    /*## Creation - Achievements & Leaderboards ##*/
    /*###########################################*/
    /*###########################################*/
    public IAchievement CreateAchievement () 
	{
		//Default platform to use, other platform will be setup somehow else
		IAchievement 		tAchievmentNative   	= 	new JALTELIOSocialLocalAchievement();

		//Mantain list of created Achievements
		mAchievementsList.Add (tAchievmentNative);

		// The new object is already in mAchievementsList but has no id assigned here. The caller
		// must set id before GetAchievementByID or any report can match it.
		return tAchievmentNative;
	 }
	
	 /// <summary>
	 /// The search is linear over the objects in creation order. With two achievements sharing an
	 /// id, the earlier one always wins.
	 /// </summary>
	 public IAchievement GetAchievementByID (string id) 
	 {	
		foreach (IAchievement currentAchievement in mAchievementsList) 
		{
			if(currentAchievement.id == id)
			{
				return currentAchievement;	
			}
		}
		
		// A missing id is logged as an error and gives null. Callers must check for null before
		// passing the result to ReportAchievementToAll or HasAchievement, both of which read
		// members of it.
		UnityEngine.Debug.LogError (" Achievement by ID: " + id + " not found.");
		return null;
	 }
	
	 public ILeaderboard CreateLeaderboard ()
	 {
		//Default platform to use, other platform will be setup somehow else
		ILeaderboard 		tLeaderboardNative   	= 	new JALTELIOSocialLocalLeaderboard();
		
		//Mantain list of created Leaderboards
		mLeaderboardsList.Add (tLeaderboardNative);
		
		// As with achievements, the leaderboard is listed before its id exists, so the caller sets
		// id right after this returns.
		return tLeaderboardNative;
	 }
	 
	 /// <summary>
	 /// The search is linear and the first match wins. For example, "Bonus" returns the second
	 /// leaderboard created in Awake.
	 /// </summary>
	 public ILeaderboard GetLeaderboardByID (string id) 
	 {	
		foreach (ILeaderboard currentLeaderboard in mLeaderboardsList) 
		{
			if(currentLeaderboard.id == id)
			{
				return currentLeaderboard;	
			}
		}
		
		// A missing id logs an error and returns null, and ReportScoreToAll throws if it is given
		// that null.
		UnityEngine.Debug.LogError (" Leaderboard with id: " + id + " not found.");
		return null;
	 }


    /*###########################################*/
    /*###########################################*/
    /*## Achievements Sync.                    ##*/
    /*###########################################*/
    /*###########################################*/
    public void RegisterActionToCallWhenCompleteAchievement (Action<string> callback)
	{
		// This replaces any earlier callback rather than adding to it, so only the last one
		// registered fires, and passing null turns the notification off. It is read inside the
		// local platform's completion handler in ReportAchievementToAll.
		mCallWhenCompleteAchievement = callback;
	}

	private void SyncAchievements_ToAllPlatforms ()
	{
		//Nothing at the moment
	}


    /*###########################################*/
    /*###########################################*/
    /*## Leaderboards Sync.                    ##*/
    /*###########################################*/
    /*###########################################*/
    public void SyncLeaderboards_ToAllPlatforms ()
	{
		//Nothing at the moment
	}	


    /*###########################################*/
    /*###########################################*/
    /*## Misc.                                 ##*/
    /*###########################################*/
    /*###########################################*/
    public bool HasAchievement (IAchievement tAchivement)
	{
		// This reads only the local completed flag and never asks any platform. It is the same
		// flag that ReportAchievementToAll checks before sending, and a null argument throws.
		return (tAchivement.completed);
	}

}
