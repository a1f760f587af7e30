/*
 * Implements Unity's ISocialPlatform as a backend that stores achievement progress and score
 * records on the device in PlayerPrefs. It looks up achievements, leaderboards and ID-to-name maps
 * through JalleTix_SocialSystem.Instance. Authenticate must run first: it reads the stored enable
 * flag and, only when that flag is set, stores the user in localUser, which ReportScore later
 * reads for the user name. Progress is kept as one integer per achievement name and written back
 * into the shared achievement objects by ReportProgress and LoadAchievements. Scores are appended
 * as text records, one string per board, and several interface members are empty.
 */
using System;
using System.Text;

using UnityEngine;
using UnityEngine.SocialPlatforms;

public class JALTELIOSocialLocalPlatform : ISocialPlatform
{

	public JALTELIOSocialLocalPlatform()
	{

	}

	/// <summary>
	/// Every PlayerPrefs key here starts with PlatformName and is built as PlatformName +
	/// SCORES_ID_KEY + board, PlatformName + Achievement_ID_KEY + name, or PlatformName +
	/// "mIsEnableByUser". These statics can be reassigned, and data saved under the old keys is
	/// then no longer read.
	/// </summary>
	public static string PlatformName = "JALTELIOSocialLocal";
	
	public static string SCORES_ID_KEY  = "ScoresIDKEY";
	
	public static string Achievement_ID_KEY  = "AchievementIDKEY";
	
	
	// ESTO HAY QUE PONERLO PARA QUE IMPLEMENTE A ISocialPlatform
	public ILocalUser localUser { get; set;}
	
	
	//+++++++++++++++++++ Implementing ISocialPlatform
	public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback){}
	
	
	/// <summary>
	/// Maps achievementID to its local name, then adds progress to the stored total instead of
	/// replacing it. For example, with 30 stored and progress 25.7, the cast truncates to 25, so 55
	/// is saved and becomes percentCompleted. The callback always receives true.
	/// </summary>
	public void ReportProgress(string achievementID, double progress, Action<bool> callback){

		string nameAchievement = JalleTix_SocialSystem.Instance.AchievementsID_JALTELIOSocialLocal[achievementID];
		
		int countPoints = PlayerPrefs.GetInt(PlatformName + Achievement_ID_KEY + nameAchievement, 0);
		
		countPoints += (int) progress;
		
		PlayerPrefs.SetInt(PlatformName + Achievement_ID_KEY + nameAchievement, countPoints);
		
		IAchievement achievement = 	JalleTix_SocialSystem.Instance.GetAchievementByID(achievementID);
		achievement.percentCompleted = countPoints;
		
		// The achievement's own report uses a callback that does nothing, so its result is not
		// checked.
		achievement.ReportProgress(Done_AchievementReportProgress);
		
		Debug.Log (PlatformName + " ReportedAchievementProgress " + nameAchievement + " progress: " + progress + ", totalProgress: " + achievement.percentCompleted);
		
		callback(true);
	}
	
	
	/// <summary>
	/// Achievements that are already completed are skipped, and neither callback runs for them. The
	/// popup callback gets the id only if completed reads true after ReportProgress has added the
	/// progress.
	/// </summary>
	public void ReportAchievement(string AchievementID, double progress, Action<bool> callback, Action<string> callbackPopUpMessage) {
		
		IAchievement achievement =  JalleTix_SocialSystem.Instance.GetAchievementByID(AchievementID);
		
		if (!achievement.completed) {
			ReportProgress(AchievementID, progress, callback);
			if (achievement.completed) {
				callbackPopUpMessage(achievement.id);
			} 
		}
	}
	
	
	public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback){}
	
	/// <summary>
	/// Before returning, every entry in mAchievementsList is refreshed from its stored total, which
	/// is 0 if never saved. The array's runtime type is JALTELIOSocialLocalAchievement[], so
	/// copying in an entry of another IAchievement type throws ArrayTypeMismatchException.
	/// </summary>
	public void LoadAchievements(Action<IAchievement[]> callback){
		
		IAchievement[] achievementsReturned = new JALTELIOSocialLocalAchievement[JalleTix_SocialSystem.Instance.mAchievementsList.Count];
		
		foreach (IAchievement achievement in JalleTix_SocialSystem.Instance.mAchievementsList) {
			
			achievement.percentCompleted = PlayerPrefs.GetInt(PlatformName + Achievement_ID_KEY +  
				                                                  JalleTix_SocialSystem.Instance.AchievementsID_JALTELIOSocialLocal[achievement.id], 0);

			achievement.ReportProgress(
				delegate(bool result) 
            {
					
            }
			);

		}
		
		for (int i= 0; i < JalleTix_SocialSystem.Instance.mAchievementsList.Count; i++)
		{
			achievementsReturned[i] = JalleTix_SocialSystem.Instance.mAchievementsList[i];
		}
		
		callback(achievementsReturned);
	}
	
	
	public IAchievement CreateAchievement() { 
		return JalleTix_SocialSystem.Instance.CreateAchievement();
	}
	
	
	
	/// <summary>
	/// board is a leaderboard ID that is mapped to its local name. The long score is cast to int
	/// before storing, and localUser.userName is recorded with it, so localUser must already be set
	/// by a successful Authenticate.
	/// </summary>
	public void ReportScore(long score, string board, Action<bool> callback){
		
		
		string typeBoard = JalleTix_SocialSystem.Instance.LeaderboardsID_JALTELIOSocialLocal[board];
		
		Debug.Log (PlatformName + " ReportedScore " + score + " on Board: " + typeBoard);
		
		AddScore((int)score, typeBoard, localUser.userName);
		
		callback(true);
	}
	
	
	
	public void LoadScores(ILeaderboard board, Action<bool> callback){
		board.LoadScores(callback);
	}
	
	/// <summary>
	/// Delegates to the leaderboard object's own LoadScores, then passes its scores array on
	/// success and null on failure.
	/// </summary>
	public void LoadScores(string leaderboardID, Action<IScore[]> callback){
		
		ILeaderboard board = JalleTix_SocialSystem.Instance.GetLeaderboardByID(leaderboardID);
			
		board.LoadScores(delegate(bool result) 
        {
			
			if (result) {
				callback(board.scores);
			} else {
				callback(null);
			}
				
        }
		);
	}
	public ILeaderboard CreateLeaderboard(){
		
		return JalleTix_SocialSystem.Instance.CreateLeaderboard();
	}
	
	public void ShowAchievementsUI(){ }
	
	public void ShowLeaderboardUI(){ }
	
	/// <summary>
	/// The flag defaults to disabled when SetEnableByUser has never stored it. Because
	/// RunOnThisPlatform returns true, the result depends only on this flag, and localUser is left
	/// unchanged on failure.
	/// </summary>
	public void Authenticate(ILocalUser user, Action<bool> callback){
		
		mIsEnableByUser = PlayerPrefs.GetInt(PlatformName + "mIsEnableByUser", 0) == 1 ? true : false;
		
		Debug.Log (PlatformName + " is EnableByUser: " + mIsEnableByUser);

		if (RunOnThisPlatform()) {
			
			if (mIsEnableByUser) {

				localUser = user;
				
				callback(true);
			} else {
				Debug.Log (PlatformName + " is not EnableByUser wont Authenticate ");
				callback(false);
			}

		} else {
			Debug.LogWarning (PlatformName + " is not supported on this platform.");
			callback(false);
		}
	}
	
	 public void LoadFriends(ILocalUser user, Action<bool> callback){}
	
	 public bool GetLoading(ILeaderboard board){ return false; }
	
	/// <summary>
	/// Cached copy of the persisted flag, updated by Authenticate and SetEnableByUser.
	/// </summary>
	bool mIsEnableByUser = false;
	
	//++++++++++++++ Auxiliares   

	static Action<bool> bk;

	//Auxiliar para guardar los scoress
	private void AddScore(int score, string board, string userID){

		// Each call appends one record, with fields split by '-' and records ended by ';'. For
		// example, user "p1", board "Classic" and score 120 give "p1-Classic-120;". Records build
		// up with no limit.
		string scoreReceta = PlayerPrefs.GetString(PlatformName + SCORES_ID_KEY + board, string.Empty);

		scoreReceta += userID + "-" + board + "-" + score.ToString() + ";";

		PlayerPrefs.SetString(PlatformName + SCORES_ID_KEY + board, scoreReceta);
					
	}
	
	/// <summary>
	/// Writes the same record format as AddScore, but the caller passes the user directly instead
	/// of it coming from localUser.
	/// </summary>
	public void AddScoreForFirstRoot(int score, string board, string userID){
		
		string scoreReceta = PlayerPrefs.GetString(PlatformName + SCORES_ID_KEY + board, string.Empty);
		
		scoreReceta += userID + "-" + board + "-" + score.ToString() + ";";
		
		PlayerPrefs.SetString(PlatformName + SCORES_ID_KEY + board, scoreReceta);
		
	}



	// Permite saber al aplicativo si puede correr en la plataforma
	public bool RunOnThisPlatform(){
		return true;
	}

	// Si el jugador acepto jugar esta plataforma en algun momento, puede ejecutarse por debajo
	public bool IsEnableByUser(){

		// Returns true without reading mIsEnableByUser; Authenticate reads the stored flag itself.
		return true;
	}
	
	/// <summary>
	/// Saves the flag as 1 or 0 at once, so it survives restarts and takes effect at the next
	/// Authenticate.
	/// </summary>
	public void SetEnableByUser(bool enable){
		mIsEnableByUser = enable;
		
		PlayerPrefs.SetInt(PlatformName + "mIsEnableByUser", mIsEnableByUser ? 1 : 0 );
	}

	

	public void DeleteScoresInmediatly(string board){
		
		// Clears the board by writing an empty string rather than deleting the key.
		PlayerPrefs.SetString(PlatformName + SCORES_ID_KEY + board, string.Empty);

	}

	/// <summary>
	/// Removes each achievement's stored total, but in-memory percentCompleted values stay as they
	/// are until LoadAchievements reloads them as 0.
	/// </summary>
	public void DeleteAchievementsInmediatly(){
		
		foreach (IAchievement achievement in JalleTix_SocialSystem.Instance.mAchievementsList) {
			PlayerPrefs.DeleteKey(PlatformName + Achievement_ID_KEY + JalleTix_SocialSystem.Instance.AchievementsID_JALTELIOSocialLocal[achievement.id] );
        }
		
		Debug.LogWarning (PlatformName + "  Archivements was deleted.");
		
	}

	private void Done_AchievementReportProgress(bool result){}

}
