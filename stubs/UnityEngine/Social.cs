/*
 * Stand-in for the engine's social platform API: the interfaces the game's platform classes
 * implement, Social.localUser, and GameCenterPlatform, a sign-in service that is not rebuilt here:
 * its user is never signed in, it loads nothing and its screens show nothing.
 */
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState
	{
		Offline
	}

	public enum UserScope
	{
		Global
	}

	public enum TimeScope
	{
		AllTime
	}

	public struct Range
	{
		public int from;
		public int count;
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IAchievementDescription
	{
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
		void ReportProgress(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		DateTime date { get; }
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}

	public interface ILeaderboard
	{
		bool loading { get; }
		string id { get; set; }
		UserScope userScope { get; set; }
		Range range { get; set; }
		TimeScope timeScope { get; set; }
		IScore localUserScore { get; }
		uint maxRange { get; }
		IScore[] scores { get; }
		string title { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		IAchievement CreateAchievement();
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		ILeaderboard CreateLeaderboard();
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
		void Authenticate(ILocalUser user, Action<bool> callback);
		void LoadFriends(ILocalUser user, Action<bool> callback);
		void LoadScores(ILeaderboard board, Action<bool> callback);
		bool GetLoading(ILeaderboard board);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;
	using UnityEngine.SocialPlatforms.GameCenter;

	public static class Social
	{
		static GameCenterPlatform active = new GameCenterPlatform();

		public static ILocalUser localUser
		{
			get { return active.localUser; }
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		class SignedOutUser : ILocalUser
		{
			public string userName { get { return string.Empty; } }
			public string id { get { return string.Empty; } }
			public bool isFriend { get { return false; } }
			public UserState state { get { return UserState.Offline; } }
			public Texture2D image { get { return null; } }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }
			public bool authenticated { get { return false; } }
			public bool underage { get { return false; } }

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("GameCenterPlatform: no Game Center here, the user is not signed in.");
				callback(false);
			}

			public void LoadFriends(Action<bool> callback)
			{
				callback(false);
			}
		}

		readonly ILocalUser user = new SignedOutUser();

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback(new IUserProfile[0]);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback(false);
		}

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
		{
			callback(new IAchievementDescription[0]);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new IAchievement[0]);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			callback(new IScore[0]);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("GameCenterPlatform: no Game Center here, the achievements screen shows nothing.");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("GameCenterPlatform: no Game Center here, the leaderboard screen shows nothing.");
		}
	}
}
