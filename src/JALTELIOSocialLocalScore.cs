/*
 * Plain IScore data holder with settable auto-properties. ReportScore is empty, so calling it on
 * this type has no effect.
 */
using UnityEngine;

using System;

using UnityEngine.SocialPlatforms;

public class JALTELIOSocialLocalScore : IScore {
	
	
	public JALTELIOSocialLocalScore()
	{
		
	}
	
	//IScore
	public string leaderboardID { get; set; }
	public long value { get; set; }
	
	
	public DateTime date { get; set; }
	public string formattedValue { get; set; }
	public string userID { get; set; }
	
	public string userName { get; set; }
	
	public int rank { get; set; }
	
	public void ReportScore(Action<bool> callback){}
}
