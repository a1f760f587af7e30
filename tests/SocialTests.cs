/*
 * The local scores and achievements, the other platforms and the social test
 * screen. Its GUI buttons are pressed with the mouse (GUI rects count y from the top of the
 * 640-high screen): GC LEADERBOARD at (50, 590), OF DASHBOARD (200, 590), ALL TEST (50, 490),
 * FB Friend Scores (200, 490), FB Share (200, 290).
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests
{
	static int Count(string text, string part)
	{
		// Regex.Escape makes the part match literally, so the count is the number of
		// non-overlapping occurrences of the exact text.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void AllTestStoresScoresAndAchievementsThatLoadBackAndDelete()
	{
		using (Session s = new Session("SocialTest"))
		{
			// The ALL TEST button is pressed twice, with a step after each press.
			string press = s.Run("mouse 50 490", "run 1", "mouse 50 490", "run 1");
			// Each press reports both scores once, so each one appears twice.
			Assert.Equal(2, Count(press, "ReportedScore 88888 on Board: JALTELIOSocialLocal_L_Classic"));
			Assert.Equal(2, Count(press, "ReportedScore 89898 on Board: JALTELIOSocialLocal_L_Bonus"));
			// Each unlock notice appears once across both presses; the second press does not
			// announce an achievement already won.
			Assert.Equal(1, Count(press, "VALE por un aviso de unlock: NiceWalk"));
			Assert.Equal(1, Count(press, "VALE por un aviso de unlock: ProfessionalRunner"));
			// Each report is appended as user-board-score followed by ';', so the two presses give
			// two identical entries.
			Assert.Equal("TestUserNameHere-JALTELIOSocialLocal_L_Classic-88888;TestUserNameHere-JALTELIOSocialLocal_L_Classic-88888;",
				PlayerPrefs.GetString("JALTELIOSocialLocalScoresIDKEYJALTELIOSocialLocal_L_Classic", string.Empty));

			string menus = s.Run("load MainMenu", "run 2", "show", "load TrophiesMenu", "run 2", "show");
			// The main menu merges both boards best first and cuts the 16-letter name to its first
			// 12. The seeded rows follow the four reported scores.
			Assert.Contains("[list 0.00]: 1 - TestUserName 89898 | 2 - TestUserName 89898 | 3 - TestUserName 88888 | 4 - TestUserName 88888 | 5 - QT 19569", menus);
			// The two achievements unlocked by ALL TEST count as won trophies.
			Assert.Contains("txt_TotalTrophies: Trophies 2 / 23", menus);

			// Starting again in the same folder loads back the two stored classic scores.
			Assert.Contains("Done Load Scores form Classic: 2", s.Start("SocialTest"));
			JalleTix_SocialSystem social = JalleTix_SocialSystem.Instance;
			Assert.True(social.ACHIEVEMENTS_NiceWalk.completed && social.ACHIEVEMENTS_ProfessionalRunner.completed && !social.ACHIEVEMENTS_Deft.completed);

			// Only the classic board is deleted, so the two bonus scores remain.
			social.JalleTixSocialLocal.DeleteScoresInmediatly(social.LeaderboardsID_JALTELIOSocialLocal["Classic"]);
			social.JalleTixSocialLocal.DeleteAchievementsInmediatly();
			Assert.Contains("Done Load Scores form Classic: 0", s.Start("SocialTest"));
			// Fewer scores than the board holds are all shown.
			Assert.Contains("[list 0.00]: 1 - TestUserName 89898 | 2 - TestUserName 89898\n", s.Run("load MainMenu", "run 2", "show").Replace("\r", ""));
			Assert.False(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_NiceWalk.completed);
			Assert.Contains("Trophies 0 / 23", s.Run("load TrophiesMenu", "run 2", "show"));
		}
	}

	[Fact]
	public void ReportedScoresLoadBackBestFirst()
	{
		using (Session session = new Session("MainMenu"))
		{
			JalleTix_SocialSystem social = JalleTix_SocialSystem.Instance;
			social.ReportScoreToAll(12000, social.LEADERSBOARD_CLASSIC);
			social.ReportScoreToAll(30000, social.LEADERSBOARD_CLASSIC);

			IScore[] scores = null;
			social.JalleTixSocialLocal.LoadScores("Classic", loaded => scores = loaded);

			// 23 scores is the 21 seeded ones plus the two reported.
			Assert.Equal(23, scores.Length);
			Assert.Equal(30000, scores[0].value);
			Assert.Equal(19569, scores[1].value);
			// 12000 comes after the new 30000 and four seeded scores, which puts it at index 5.
			Assert.Equal(12000, scores[5].value);
			for (int i = 1; i < scores.Length; i++)
			{
				Assert.True(scores[i - 1].value >= scores[i].value);
			}
		}
	}

	[Fact]
	public void ProgressCompletesAtOneHundredAndUnknownIdsGiveNull()
	{
		using (Session s = new Session("SocialTest"))
		{
			JalleTix_SocialSystem social = JalleTix_SocialSystem.Instance;
			IAchievement deft = social.ACHIEVEMENTS_Deft;
			// 40 leaves Deft incomplete. A second report of 70 marks it completed, with
			// percentCompleted at 100 and never above.
			social.JalleTixSocialLocal.ReportProgress("Deft", 40, ok => { });
			Assert.False(deft.completed);
			Assert.Equal(40, deft.percentCompleted);
			social.JalleTixSocialLocal.ReportProgress("Deft", 70, ok => { });
			Assert.True(deft.completed);
			Assert.Equal(100, deft.percentCompleted);

			int popUps = 0;
			// A completed achievement reported again does not call its pop-up callback.
			social.JalleTixSocialLocal.ReportAchievement("Deft", 100, ok => { }, id => popUps++);
			Assert.Equal(0, popUps);

			Assert.Null(social.GetAchievementByID("Nowhere"));
			Assert.Null(social.GetLeaderboardByID("Nowhere"));
			// Unknown ids return null and print an error with two spaces after "Error:".
			Assert.Contains("Error:  Achievement by ID: Nowhere not found.", s.Output);
			Assert.Contains("Error:  Leaderboard with id: Nowhere not found.", s.Output);
		}
	}

	[Fact]
	public void OtherPlatformsKeepTheirFlagsAnswerFalseAndAreSkipped()
	{
		using (Session s = new Session("SocialTest"))
		{
			foreach (string platform in new string[] { "JALTELIOGameCenter", "JALTELIOOpenFeint", "JALTELIOFacebook" })
			{
				// At scene start each of the three platforms prints that it is unsupported,
				// followed by a failed authentication.
				Assert.Contains("Warning: " + platform + " is not supported on this platform.\n" + platform + " Done autenthicate: False", s.Output.Replace("\r", ""));
			}
			// ALL TEST prints nothing for the three unsupported platforms.
			string press = s.Run("mouse 50 490", "run 1");
			Assert.DoesNotContain("GameCenter", press);
			Assert.DoesNotContain("OpenFeint", press);
			Assert.DoesNotContain("Facebook", press);

			s.Start("Options");
			JalleTix_SocialSystem social = JalleTix_SocialSystem.Instance;
			Assert.True(social.JALTELIOGameCenter.IsEnableByUser() && social.JALTELIOOpenFeint.IsEnableByUser() && social.JALTELIOFacebook.IsEnableByUser());
			social.JALTELIOOpenFeint.SetEnableByUser(false);
			// Turning the local system off is what makes its Authenticate below refuse.
			social.JalleTixSocialLocal.SetEnableByUser(false);
			s.Start("Options");
			social = JalleTix_SocialSystem.Instance;
			Assert.False(social.JALTELIOOpenFeint.IsEnableByUser());
			// The two restarts keep each stored flag: open feint stays off and game center stays
			// on.
			Assert.True(social.JALTELIOGameCenter.IsEnableByUser());

			bool? signedIn = null;
			social.JalleTixSocialLocal.Authenticate(new JALTELIOSocialLocalLocalUser(), ok => signedIn = ok);
			// The refusal comes back through the callback as false.
			Assert.False(signedIn);
			Assert.Contains("JALTELIOSocialLocal is not EnableByUser wont Authenticate", s.Output);
		}
	}

	[Fact]
	public void OtherTestButtonsCallThePlatformScreens()
	{
		using (Session s = new Session("SocialTest"))
		{
			string press = s.Run("mouse 50 590", "run 1", "mouse 200 590", "run 1", "mouse 200 490", "run 1", "mouse 200 290", "run 1");
			// The four presses print only these two lines in total.
			Assert.Equal("GameCenterPlatform: no Game Center here, the leaderboard screen shows nothing.\nno FB friends scores processed.\n", press.Replace("\r", ""));
		}
	}
}
