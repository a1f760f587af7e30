/*
 * Fills a statistics and trophy screen. Start copies four saved counters from PlayerPrefs into the
 * JalleTix_Manager singleton and shows them with localized labels. It then asks the social system
 * for achievements. DoneLoadAchivements adds one prefab per visible achievement to the scroll list
 * and shows the completed total. ToTimeFormat renders seconds as hours and zero-padded minutes.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ScriptTrophies : MonoBehaviour {
	
                public GameObject Trophy_NO;
                public GameObject Trophy_YES;
                public UIScrollList mList;
                public SpriteText txt_GamesPlayed;
                public SpriteText txt_SecondsPlayed;
                public SpriteText txt_SecondsPlayedBonus;
                public SpriteText txt_BestScore;
                public SpriteText txt_TotalTrophies;
	
	// Use this for initialization
	void Start () {
	
		// Each statistic defaults to 0 when the key is absent, and is stored on the manager before
		// display.
		JalleTix_Manager.Instance.Statistics_GamesPlayed=PlayerPrefs.GetInt("GamesPlayed",0);
		txt_GamesPlayed.Text=JalleTix_Manager.Instance.Localization.GetText("GamesPlayed")+" "+JalleTix_Manager.Instance.Statistics_GamesPlayed.ToString();
		
		JalleTix_Manager.Instance.Statistics_SecondsPlayed=PlayerPrefs.GetInt("SecondsPlayed",0);
		txt_SecondsPlayed.Text=JalleTix_Manager.Instance.Localization.GetText("TotalPlayed")+" "+ToTimeFormat(JalleTix_Manager.Instance.Statistics_SecondsPlayed);
		
		JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed=PlayerPrefs.GetInt("SecondsBonusPlayed",0);
		txt_SecondsPlayedBonus.Text=JalleTix_Manager.Instance.Localization.GetText("BonusPlayed")+" "+ToTimeFormat(JalleTix_Manager.Instance.Statistics_SecondsBonusPlayed);
		
		JalleTix_Manager.Instance.Statistics_LocalBestScore=PlayerPrefs.GetInt("LocalBestScore",0);
		txt_BestScore.Text=JalleTix_Manager.Instance.Localization.GetText("HighScore")+" "+JalleTix_Manager.Instance.Statistics_LocalBestScore.ToString();
			
		// The trophy list and the total text are filled only in the DoneLoadAchivements callback.
		JalleTix_SocialSystem.Instance.JalleTixSocialLocal.LoadAchievements(DoneLoadAchivements);
			
	}
	
	private void DoneLoadAchivements(IAchievement[] achievements)
	   {
			bool Completed=false;
			GameObject tmp;
			string tmpNumber=string.Empty;
			
			int tmpCompleteTotal=0;
	   		int tmpIndex=0;
		
	   		// The explicit loop type casts every element, so an achievement of any other type
	   		// throws InvalidCastException.
	   		foreach (JALTELIOSocialLocalAchievement ac in achievements)
	   		{
	   			Completed=false;
	   			
	   			if (ac.completed)
				{
					Completed=true;
					tmpCompleteTotal++;
				}
	   			
	   			// Hidden, uncompleted achievements get no item, but tmpIndex still advances, so
	   			// later items keep their position-based localization keys.
	   			if (ac.hidden==true && Completed==false) { tmpIndex++; continue; }
	   				
	   				if (Completed) 
	   				{
	   					tmp=(GameObject)Instantiate(Trophy_YES);
	   				} else {
	   					tmp=(GameObject)Instantiate(Trophy_NO);
	   				}
	   				
	   				SpriteText S=tmp.GetComponentInChildren<SpriteText>();
	   				
	   				string prefix=string.Empty;
	   				
	   				// Keys use a 1-based, two-digit index: index 0 gives suffix 01, and index 11
	   				// gives 12.
	   				if ((tmpIndex+1)<10) {
	   					prefix="0"; 
	   					tmpNumber=prefix;
	   				} else {
	   					prefix=string.Empty;
	   					tmpNumber=prefix;
	   				}
	   				
	   				tmpNumber+=(tmpIndex+1).ToString();
	   				
	   				S.Text=JalleTix_Manager.Instance.Localization.GetText("TrophyTitle"+tmpNumber)+"\n\n"+JalleTix_Manager.Instance.Localization.GetText("TrophyDescription"+tmpNumber);
	   				
	   				mList.AddItem(tmp);
	   			
	   			tmpIndex++;
	   		}
		
		
		// The completed count includes hidden achievements, and is set against the full array
		// length.
		txt_TotalTrophies.Text=JalleTix_Manager.Instance.Localization.GetText("TrophiesTotal")+" "+tmpCompleteTotal+" / "+achievements.Length;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
		public void ButtonBack_click()
		{
			Application.LoadLevel("MainMenu");
		}
		
		
		/// <summary>
		/// Leftover seconds are dropped and hours are unpadded: 3725 gives hr 1, rem 125, mn 2, so
		/// "1h:02m".
		/// </summary>
		public string ToTimeFormat(int seconds)
		{
				string value="0h:0m";
				Debug.Log("Secopd: "+seconds);
				int hr = seconds/3600;
				int rem = seconds%3600;
				int mn = rem/60;
				string prefix=string.Empty;
				if (mn<10) prefix="0";
				value=hr.ToString()+"h:"+prefix+mn.ToString()+"m";
				
			return value;
		}
}
