#define OFLogDebug
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using Gree.Unity;

public class JALTELIOOpenFeintPlatform : ISocialPlatform
{
	public static string PlatformName = "JALTELIOOpenFeint";

	private bool mIsEnableByUser = false; //By default the System will not be enabled, is Opt-In DEFAULT OFF
	
	//APP ID
	private string m_appName =string.Empty;
	private string m_key =string.Empty;
	private string m_secret =string.Empty;
	private string m_id =string.Empty;
	private int m_orientation =3;
	
	//ISocialPlatform implementation

    //authenticated user
    public ILocalUser localUser { get; set; }

    public JALTELIOOpenFeintPlatform ()
    {

    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
	
		
    }
	
	// Progressive achievements (achievements with values)
    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
		int id = -1;
		string secretAchievementID =   JalleTix_SocialSystem.Instance.AchievementsID_OpenFeint[achievementID];
		
		if(!int.TryParse(secretAchievementID,out id)) id = -1;
		
		if(id == -1)
		{
			Debug.LogError(PlatformName + " Cannot convert Achievement ID: "+achievementID);
		}
		


    }

    public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {


    }

    public void LoadAchievements(Action<IAchievement[]> callback)
    {


    }

    public IAchievement CreateAchievement()
    {
        IAchievement a = new JALTELIOSocialLocalAchievement();
        return a;
    }

    // Leaderboards
    public void ReportScore(long score, string board, Action<bool> callback)
    {
		string boardOF = JalleTix_SocialSystem.Instance.LeaderboardsID_OpenFeint[board];
		
		Debug.Log(PlatformName + " Reporting score " + score + " on Board: " + boardOF);
    }

	
	
    public void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {


    }


    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {


    }
    public ILeaderboard CreateLeaderboard()
    {
        ILeaderboard leaderboard = new JALTELIOSocialLocalLeaderboard();
        return leaderboard;
    }


   /**
    * Open the achievements view (not used with openfeint)
    **/
    public void ShowAchievementsUI()
    {

		
    }

    /**
    * Open the leaderboards view
    **/
    public void ShowLeaderboardUI()
    {
			Debug.Log(PlatformName + " will show Leaderboards.");
    }
	
	
	public void ShowDashboardUI()
	{
		
	}

    public void Authenticate(ILocalUser user, System.Action<bool> callback)
    {
		
		RegisterParameters(
			JalleTix_SocialSystem.OpenFeint_APP_NAME,
			JalleTix_SocialSystem.OpenFeint_APP_KEY,
			JalleTix_SocialSystem.OpenFeint_APP_SECRET_KEY,
			JalleTix_SocialSystem.OpenFeint_APP_ID,
			JalleTix_SocialSystem.OpenFeint_APP_UI_ORIENTATION
			);
		
	if(RunOnThisPlatform())
		{	
			mIsEnableByUser	= PlayerPrefs.GetInt(PlatformName +"mIsEnableByUser",0) ==1?true:false;
#if OFLogDebug
		Debug.Log(PlatformName + " is EnableByUser: " + mIsEnableByUser);
#endif
			
			if(mIsEnableByUser)
			{
		
				Initialize();
				callback.Invoke(true);
			
			}
			else
			{
#if OFLogDebug
			Debug.Log(PlatformName + " is not EnableByUser wont Authenticate ");
#endif		
				callback.Invoke(false);
			}
			
		}
		else
		{
			Debug.LogWarning(PlatformName + " is not supported on this platform.");
			callback.Invoke(false);
		}
  
    }

    public void LoadFriends(ILocalUser user, Action<bool> callback)
    {

    }

    public bool GetLoading(ILeaderboard board)
    {
        return false;

    }

	public bool RunOnThisPlatform()
	{
		return false;
	}
	
	public bool IsEnableByUser ()
	{
		
        mIsEnableByUser = PlayerPrefs.GetInt(PlatformName + "mIsEnableByUser", 0) == 1 ? true : false;
        return mIsEnableByUser;
	}
	
	public void SetEnableByUser (bool enable)
	{
		mIsEnableByUser = enable;
        PlayerPrefs.SetInt(PlatformName + "mIsEnableByUser", mIsEnableByUser == true ? 1 : 0);
	}
	

	/// <summary>
	/// Registers the parameters. Is part of Gree parameters: APP ID and SECRET
	/// </summary>
	/// <param name="appName">App name.</param>
	/// <param name="key">Key.</param>
	/// <param name="secret">Secret.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="orientation">Orientation.</param>
	public void RegisterParameters(string appName,string key,string secret,string id,int orientation)
	{
		m_appName = appName;
		m_key = key;
		m_secret =secret;
		m_id =id;
		m_orientation = orientation;
	}
	
	/// <summary>
	/// The Initialize method initializes the properties system and sends the properties to native.
	/// </summary>
	private void Initialize()
	{
       OFPropertiesCustomization.InitializePropertiesSystem();        
       UnityToNativeProperties.LoadAndSendPropertiesToNative(null);
	}
	
}
