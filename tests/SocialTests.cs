/*
 * Job 21 and 22: the local scores and achievements, and the other platforms.
 */
using UnityEngine.SocialPlatforms;
using Xunit;

public class SocialTests
{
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

			Assert.Equal(23, scores.Length);
			Assert.Equal(30000, scores[0].value);
			Assert.Equal(19569, scores[1].value);
			Assert.Equal(12000, scores[5].value);
			for (int i = 1; i < scores.Length; i++)
			{
				Assert.True(scores[i - 1].value >= scores[i].value);
			}
		}
	}
}
