//C#
using System.Collections;
using System.Collections.Generic;

//Unity
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;


public class JALTELIOSocialLocalAchievement : IAchievement
{

	public string id{get; set;}
	
	public double percentCompleted{get; set;}
	
	public bool completed{get; set;}
	
	public bool hidden{get; set;}
	
	public DateTime lastReportedDate{get; set;}
	
    /// <summary>
    /// Marks the achievement completed once percentCompleted reaches 100 and caps the stored value
    /// there, so 120 becomes completed with 100, while 99.5 stays incomplete and unchanged; the
    /// callback is invoked with true in every case.
    /// </summary>
    public void ReportProgress(Action<bool> callback)
	{
		completed =(percentCompleted >=100);
		
		if(completed)
		{
			percentCompleted =100;
		}
		
		callback(true);
	}

/// <summary>
/// This is from level up kit, this IDs maps the achievements ID.
/// </summary>
/// <value>The identifier.</value>
	public string id_GameCenter{get; set;}
	public string id_OpenFeint{get; set;}
	public string id_Facebook{get; set;}
	public string id_Kongregate{get; set;}
	
}

public class JALTELIOSocialLocalLeaderboard : ILeaderboard
{
	public bool loading{get;set;}
	
    public string id{get; set;}

    public UserScope userScope{get; set;}

    public Range range{get; set;}

    public TimeScope timeScope{get; set;}

    public IScore localUserScore{get; set;}

    public uint maxRange{get; set;}

    public IScore[] scores{get; set;}

    public string title{get; set;}
	
	
    public void SetUserFilter(string[] userIDs)
    {
    }
	
    /// <summary>
    /// Rebuilds the scores array from a single PlayerPrefs string. The key joins the local platform
    /// name, its scores key and the name mapped from this leaderboard's id, and the indexer throws
    /// if id has no mapping.
    /// </summary>
    public void LoadScores(Action<bool> callback)
    {	
		
		string kNameSocialLeader = JalleTix_SocialSystem.Instance.LeaderboardsID_JALTELIOSocialLocal[id];
		string scoreString = PlayerPrefs.GetString(JALTELIOSocialLocalPlatform.PlatformName + JALTELIOSocialLocalPlatform.SCORES_ID_KEY+kNameSocialLeader,string.Empty);
		
		string[] scoresSplit =  scoreString.Split(';');//string1-sscore1;string2-sscore2 ....
		
		int i=0;
		
		// An empty or missing string splits into one element and yields an empty scores array.
		// Because the last split element is always skipped, "u1-b-10;u2-b-20;" gives three parts
		// and two scores.
		if(scoresSplit.Length <= 1)
		{
			scores = new JALTELIOSocialLocalScore[0];
			callback(true);
			Debug.Log(JALTELIOSocialLocalPlatform.PlatformName + " Loaded Scores from " +id +" : "+scores.Length);
			return;
		}
		
		scores = new JALTELIOSocialLocalScore[scoresSplit.Length-1];
		
		for(int h=0;h<scoresSplit.Length-1;h++)
		{
			string[] scoreItem = scoresSplit[h].Split('-');//userField - score
		
			JALTELIOSocialLocalScore itemScore = new JALTELIOSocialLocalScore();
			
			
			// An entry needs at least three '-' separated fields: user id, leaderboard id and
			// value. Shorter entries keep a default score object. If the value does not parse,
			// TryParse overwrites the -1 with 0.
			if(scoreItem.Length >2)
			{
			itemScore.userID = scoreItem[0];
				itemScore.leaderboardID=scoreItem[1];
				
				long scoreValue = -1;
				
				long.TryParse(scoreItem[2],out scoreValue);
				
				itemScore.value = scoreValue;
				
			}
			
			scores[i]=itemScore;
			i++;
		}
		
		///order score
		
		List<JALTELIOSocialLocalScore> temporalScores = new List<JALTELIOSocialLocalScore>();
		
		foreach(JALTELIOSocialLocalScore mScore in scores)
		{
			temporalScores.Add(mScore);
		}
		
		// The comparer's parameters are swapped, so the list sorts by value in descending order:
		// values 10 and 20 end up as 20, 10.
		temporalScores.Sort(delegate(JALTELIOSocialLocalScore y, JALTELIOSocialLocalScore x) {
				return Comparer<long>.Default.Compare(x.value, y.value);
		});
		
		//return back to scores
		for(int j=0;j<temporalScores.Count;j++)
		{
			scores[j]=temporalScores[j];
		}
		
		callback(true);
    }
	
	/// <summary>
	/// This is from level up kit, this IDs maps the leaderboard ID.
	/// </summary>
	/// <value>The identifier.</value>
	public string id_GameCenter{get; set;}
	public string id_OpenFeint{get; set;}
	public string id_Facebook{get; set;}
	public string id_Kongregate{get; set;}
	
}

public class JALTELIOSocialLocalLocalUser : ILocalUser
{
	
	public bool authenticated{get; set;}
	
	public bool underage{get; set;}
	
	public void Authenticate(Action<bool> callback)
	{
		
		
	}
	
	public void LoadFriends(Action<bool> callback)
	{
		//Not used
	}
	
	// IUserProfile

	public string userName{get; set;}

	public string id{get; set;}

	public bool isFriend{get; set;}

	public UserState state{get; set;}

    public UnityEngine.Texture2D image{get; set;}

    public IUserProfile[] friends { get; set; }

	

}
