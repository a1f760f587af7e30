#define GCLogDebug
using Prime31;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;

public class JALTELIOGameCenterPlatform : ISocialPlatform
{
	public static string PlatformName = "JALTELIOGameCenter";
	private GameCenterPlatform mGameCenter;
	
	private bool mIsEnableByUser = false;

	
	//ISocialPlatform implementation

    //authenticated user
    public ILocalUser localUser { get; set; }


    public JALTELIOGameCenterPlatform ()
    {
		
		mGameCenter = new GameCenterPlatform();  
    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
        mGameCenter.LoadUsers(userIDs,callback);

    }
	
	// Progressive achievements (achievements with values)
    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
		string secretAchievementID =   JalleTix_SocialSystem.Instance.AchievementsID_GameCenter[achievementID];
		
        mGameCenter.ReportProgress(secretAchievementID, progress,callback);

    }

    public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {
        mGameCenter.LoadAchievementDescriptions(callback);

    }

    public void LoadAchievements(Action<IAchievement[]> callback)
    {
        mGameCenter.LoadAchievements(callback);

    }

    public IAchievement CreateAchievement()
    {
        IAchievement a = new JALTELIOSocialLocalAchievement();
        return a;
    }

    // Leaderboards
    public void ReportScore(long score, string board, Action<bool> callback)
    {
		string idBoard = JalleTix_SocialSystem.Instance.LeaderboardsID_GameCenter[board];
		
		Debug.Log(PlatformName + " Reporting score " + score + " on Board: " + idBoard );
		
        mGameCenter.ReportScore(score,idBoard, callback);
    }

	
	
    public void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {
        mGameCenter.LoadScores(leaderboardID,callback);

    }


    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {
        board.LoadScores(callback);

    }
    public ILeaderboard CreateLeaderboard()
    {
        ILeaderboard leaderboard = new JALTELIOSocialLocalLeaderboard();
        return leaderboard;
    }


    public void ShowAchievementsUI()
    {
        mGameCenter.ShowAchievementsUI();
		
    }

    public void ShowLeaderboardUI()
    {
		mGameCenter.ShowLeaderboardUI();
		
    }

    public void Authenticate(ILocalUser user, System.Action<bool> callback)
    {
	
		if(RunOnThisPlatform())
		{	
			mIsEnableByUser	= PlayerPrefs.GetInt(PlatformName +"mIsEnableByUser",0) ==1?true:false;
#if GCLogDebug
		Debug.Log(PlatformName + " is EnableByUser: " + mIsEnableByUser);
#endif
			
			if(mIsEnableByUser)
			{
		mGameCenter.localUser.Authenticate(callback);
			localUser =mGameCenter.localUser;
			}
			else
			{
#if GCLogDebug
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



	
}
