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
	}

	public enum UserScope
	{
	}

	public enum TimeScope
	{
	}

	public struct Range
	{
	}

	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievementDescription
	{
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		void ReportProgress(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
		string userID { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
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

			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("GameCenterPlatform: no Game Center here, the user is not signed in.");
				// Always reports failure here, unlike Unity's Game Center platform, which signs
				// the player in on iOS.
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
			// Progress and scores are never sent here; the callback always gets false and the load
			// methods always hand back empty arrays.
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
