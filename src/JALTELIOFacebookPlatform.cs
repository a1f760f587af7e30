#define FBLogDebug

using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class JALTELIOFacebookPlatform : ISocialPlatform
{
	public static string PlatformName = "JALTELIOFacebook";
	private string m_secret =string.Empty;
	private string m_id =string.Empty;
	private string mAppToken =string.Empty;
	public List<JALTELIOSocialLocalScore> FriendsScores;
	public bool FriendsScoresProccesed;
	
	//ISocialPlatform implementation

    //authenticated user
	private JALTELIOSocialLocalLocalUser mUser;
    public ILocalUser localUser { get; set; }


	private System.Action<int> ShowDialogBeforeLogin;
	
    //initialized
    private bool misInitialized;


	
	
	/// <summary>
	/// Callback received by Authenticate.
	/// </summary>
	System.Action<bool> callback_OnAuthenticate;
	
	private bool mIsEnableByUser = false;
	
	
	
    public JALTELIOFacebookPlatform ()
    {
		FriendsScores = new List<JALTELIOSocialLocalScore>();
        misInitialized=false;
		FriendsScoresProccesed=false;
		mUser = new JALTELIOSocialLocalLocalUser();
    }


    private void completionHandler_GetFriendsScores( string error, object result)
    {
        if (error != null)
        {
            Debug.LogError(error);
            return ;
        }
#if FBLogDebug
        Debug.Log(PlatformName + " Friends score recevied will be processed: "+result);
#endif
        ProccesFriendsScore((Hashtable)result);
    }

    private void completionHandler_GetAppToken(string token)
    {
      
#if FBLogDebug
        Debug.Log(PlatformName + " app token received.");
#endif

        if (token != string.Empty)
        {
            mAppToken = token;
        }
        else
        {
			Debug.LogError(PlatformName + " invalid app token.");
            return;
        }
    }
    private void completionHandler_GetUserID(string error, object result)
    {
        Hashtable mresult = (Hashtable)result;
        if (error != null)
        {
            Debug.LogError(error);
            return;
        }
        else
        {
            mUser.id = (string)mresult["id"];//user id
            
#if FBLogDebug
            Debug.Log(PlatformName + " User ID: "+mUser.id);
#endif
        }
    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
    }
	
	// Progressive achievements (achievements with values)
    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
		string secretAchievementID =   JalleTix_SocialSystem.Instance.AchievementsID_Facebook[achievementID];
		
		PostToWall(secretAchievementID);
		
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
		string idBoard = JalleTix_SocialSystem.Instance.LeaderboardsID_Facebook[board];

		Debug.Log(PlatformName + " Reporting score " + score + " on Board: " + idBoard  +" FB does not support multiple leaderboards");
		
		if(isLoggedIn())
		{
			if(mAppToken != string.Empty)
			{
			Dictionary<string,object> mParameters = new Dictionary<string, object>();
			mParameters.Add("score",score.ToString());
			mParameters.Add("access_token",mAppToken);
				
				Facebook.instance.graphRequest(mUser.id+"/scores",
				                                          HTTPVerb.POST,
				                                          mParameters,
				                                          completionHandler);
			
			}
			else
			{
				Debug.LogError(PlatformName + " score could not be reported, because  AppToken is invalid   , in the sync with local will be sended");
			}
		}
		else
		{
			Debug.LogError(PlatformName + " score could not be reported, because is not loggedIn, in the sync with local will be sended");
		}
		
    }

	
	
    public void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {
    }

    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {
    }

    public ILeaderboard CreateLeaderboard()
    {
        ILeaderboard board = new JALTELIOSocialLocalLeaderboard();
        return board;
    }


    public void ShowAchievementsUI()
    {
    }

    public void ShowLeaderboardUI()
    {
    }

    public void ShowDashboardUI()
    {
    }

    public void Authenticate(ILocalUser user, System.Action<bool> callback)
    {
		
		RegisterParameters(
			JalleTix_SocialSystem.Facebook_APP_ID,
			JalleTix_SocialSystem.Facebook_APP_SECRET
			);
		
		callback_OnAuthenticate=callback;
		
	if(RunOnThisPlatform())
		{
			mIsEnableByUser	= PlayerPrefs.GetInt(PlatformName +"mIsEnableByUser",0) ==1?true:false;
#if FBLogDebug
		Debug.Log(PlatformName + " is EnableByUser: " + mIsEnableByUser);
#endif
			
			if(mIsEnableByUser)
			{
		
			Initialize();
			}
			else
			{
#if FBLogDebug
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
	/// Gets the ID and secret APP of Facebook and must be called before Authenticate. 
	/// </summary>
	/// <param name="id"></param>
	/// <param name="secret"></param>
	public void RegisterParameters(string id,string secret)
	{
		m_secret = secret;
		m_id =id;
	}
	/// <summary>
	/// Registers the pre login dialog call back.
	/// </summary>
	/// <param name="tShowDialogBeforeLogin">T show dialog before login.</param>
	public void RegisterPreLoginDialogCallBack(System.Action<int> tShowDialogBeforeLogin)
	{
		ShowDialogBeforeLogin = tShowDialogBeforeLogin;
	}
	
	/// <summary>
	/// The Initialize method marks the system as initialized and, when logged in, requests the user info.
	/// </summary>
	private void Initialize()
	{
		misInitialized=true;
		
#if FBLogDebug
		Debug.Log(PlatformName + "Will do Init with appID: " + m_id);
#endif
		if(CheckLoggedIn())
		{
			GetUserInfo();
		}
		
	}

	private void GetUserInfo()
	{
		RequestAppToken();//updates local user info
		RequestUserID();
		RequestFriendsScores();
	}
	
	/// <summary>
	/// Checks that the system was initialized before the login.
	/// </summary>
	public void DoLogin()
	{
		if(mIsEnableByUser && RunOnThisPlatform())
		{

		if(!misInitialized)	
		{
			Debug.LogError(PlatformName + " you must call Initialize before call DoLogin");
		}
		}
		
	}


    public bool CheckLoggedIn()
    {
        if (mIsEnableByUser && RunOnThisPlatform())
        {

            if (!isLoggedIn())//shows first the dialog about log in
            {
                ShowDialogBeforeLogin(1);
                return false;
            }
            else 
            {
                return true;
            }

        }
        else
        {
            return false;
        }
    }

    public void LogOut()
    {

    }


    public bool isLoggedIn ()
	{
        return false;
	}
    
    ///event
    private void completionHandler( string error, object result )
	{
		if (error != null)
		{
			Debug.LogError(error);
			return;
		}

		ResultLogger.logObject(result);
	}

	public void PostToWall(string message)
	{

		Dictionary<string,object> mParameters = new Dictionary<string, object>();

		mParameters.Add("message",message);
		Facebook.instance.graphRequest("/me/feed",
		                                   HTTPVerb.POST,
		                                   mParameters,
		                                   completionHandler);
	}
	public void RequestUserID()
	{
		CheckLoggedIn();//needed to see if app has logged and is loggedIn in a moment
		
#if FBLogDebug
		Debug.Log(PlatformName + " Will request user info me ID");
#endif
		Facebook.instance.graphRequest("me",
		                                   HTTPVerb.GET,
		                                   new Dictionary<string, object>(),
		                                   completionHandler_GetUserID);
		
	}
	
	
	private void ProccesFriendsScore( Hashtable mresult )
	{
		
		FriendsScoresProccesed=false;
		FriendsScores.Clear();//clear friend list
		
		try
		{//try block because this code could produce null ref if wrong connection or error
		
		
		if (mresult!=null)//check invalid connect
		{
			// response was successful
			
			if(mresult.Count >0)
			{
				
				Debug.Log("ProccessFriends scores: ");
			}
			else
			{
				Debug.Log(PlatformName + " Process friends scores failed, array empty.");
				return;
			}
			
			System.Collections.ArrayList dataArray = (System.Collections.ArrayList)mresult["data"];
			
			if(dataArray==null)
			{
#if FBLogDebug
				Debug.Log(PlatformName + " Friends scores could not be processed because arrylist is null");
#endif
				return;
			}
			
			if(dataArray.Count == 0)
			{
#if FBLogDebug
				Debug.Log(PlatformName + " Friends scores could not be processed because arrylist is empty");
#endif
				return;
			}
			
			foreach (Hashtable content in dataArray)
			{
				//friend reg.
				
				JALTELIOSocialLocalScore itemScore = new JALTELIOSocialLocalScore();
				
				string tuserID = "noSet";
				
				
				string userName="noSet";
				
				int userScore=0;
				
				
				foreach(System.Collections.DictionaryEntry entry in content)//iterates the 3 rows in the dictionary (user,permission,score)
				{
					
					if(entry.Key.ToString()=="score")
					{
					
						int.TryParse(entry.Value.ToString(),out userScore);
					}
					
					if(entry.Value.GetType()==typeof(System.Collections.Hashtable))//is user data
					{
						if(entry.Key.ToString()=="user")
						{
						foreach(System.Collections.DictionaryEntry userInfoEntry in entry.Value as Hashtable)
						{//iterate user info
						
							if(userInfoEntry.Key.ToString()=="name")
							{
								userName = userInfoEntry.Value.ToString();
							}
							if(userInfoEntry.Key.ToString()=="id")
							{
								tuserID = userInfoEntry.Value.ToString();
							}
							}
						}
					}
				}
				
				itemScore.userID= tuserID;
				itemScore.userName=userName;
				itemScore.value=userScore;
			
				FriendsScores.Add(itemScore);
				
#if FBLogDebug	
				Debug.Log(PlatformName + " Agregado: "+"ID: "+tuserID + " Name: " + userName + " Score: " +userScore);
#endif		
			}
			
			
			
			///order score
			
			FriendsScores.Sort(delegate(JALTELIOSocialLocalScore y, JALTELIOSocialLocalScore x) {
				return Comparer<long>.Default.Compare(x.value, y.value);
			});
			
			FriendsScores.Reverse();
			
			FriendsScoresProccesed=true;
			}
		else
			{
				Debug.Log(PlatformName + " Process friends scores failed, result is null.");
			}
		}
		catch
		{
			Debug.Log(PlatformName + " Process friends scores failed, unknow error.");
		}
	}
	
	public void RequestAppToken()
	{

		if(isLoggedIn())
		{
			mAppToken = m_id + "|" + m_secret;
		}

	}
	

/// <summary>
/// This method gets the top friends score and loades in a list, this can be saved or drawn 
/// </summary>
	public void RequestFriendsScores()
	{
		FriendsScoresProccesed=false;
		

		if(isLoggedIn())
		{
			//Try to get score from the Facebook Social System
#if FBLogDebug
		Debug.Log(PlatformName + " Will request scores");
#endif
		Facebook.instance.graphRequest(m_id+"/scores",
		                                   HTTPVerb.GET,
		                                   new Dictionary<string, object>(),
		                                   completionHandler_GetFriendsScores);
		}
		else
		{
			Debug.LogError(PlatformName + " RequestFriendsScores could not be done because is not logged in.");
		}

	}
	
	public void PostMessageWithDialog(string link,string picture, string name,string caption, string description)
	{
		
		
	}

}
