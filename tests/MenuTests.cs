/*
 * The start screen, the menus and the settings, played through the host's scenes;
 * then the rules they rest on (the board seeded once, the toggles' states, clamped volumes).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>The line of a show that starts with the prefix (e.g. "txt_BestScore: ").</summary>
	static string Line(string shown, string prefix)
	{
		// Splits the transcript on '\n' and trims a trailing '\r', so output with either line
		// ending matches. It takes the last matching line, so when one transcript holds several
		// shows the latest one wins. With no match it returns null.
		return shown.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(prefix));
	}

	/// <summary>The items of a scroll list as show prints them.</summary>
	static string[] Items(string shown, string list)
	{
		string line = Line(shown, list + " [list ");
		// Skips the "]: " that ends the list header (the +3) and splits the rest on " | ". For
		// example, "ScoreList [list 0.10]: 1 - A 5 | 2 - B 4" gives two items.
		return line.Substring(line.IndexOf("]: ") + 3).Split(new string[] { " | " }, StringSplitOptions.None);
	}

	static AudioSource Music()
	{
		// Looks the player up by object name each time, so the tests can check with Assert.Same
		// that one and the same AudioSource survives scene changes.
		return Host.Find("MusicMenus").audio;
	}

	[Fact]
	public void StartScreenFadesIntoTheMainMenuAndItsButtonGoesAtOnce()
	{
		using (Session s = new Session("Escena0"))
		{
			// 2 s of fade in (alpha -0.5 to 1.5), 1.5 s of fade out to 0.
			Assert.Contains("level Escena0", s.Run("run 205", "show"));
			// Ten more steps are enough to finish the fade out and load the main menu.
			Assert.Contains("level MainMenu", s.Run("run 10", "show"));

			// Restarting the scene brings the fade back to its beginning, so the click below shows
			// that the button skips the wait entirely.
			s.Start("Escena0");
			Assert.Contains("level MainMenu", s.Run("click StartBtt", "run 1", "show"));
		}
	}

	[Fact]
	public void MainMenuShowsTheSeededBoardAndItsButtonsLeadOn()
	{
		using (Session s = new Session("MainMenu"))
		{
			string shown = s.Run("run 1", "show");
			// A fresh session folder has no stored best score, so the menu shows 0.
			Assert.Contains("txt_BestScore: High Score 0", shown);
			Assert.Contains("BuyBtt [button]: Connect", shown);
			Assert.Contains("BackBtt [button]: Back", shown);
			Assert.Contains("FacebookBtt [toggle]: ActiveF", shown);
			string[] board = Items(shown, "ScoreList");
			// With no player scores, the board holds exactly the 21 seeded rows, ranked from 1 and
			// best first.
			Assert.Equal(21, board.Length);
			Assert.Equal("1 - QT 19569", board[0]);
			Assert.Equal("2 - Ferran 17546", board[1]);
			Assert.Equal("21 - US 578", board[20]);

			// These two buttons only log that their platform is unsupported here; the following
			// asserts show the click leaves both user flags on.
			string log = s.Run("click GameCenterBtt", "click OpenFeintBtt", "run 1");
			Assert.Contains("JALTELIOGameCenter is not supported on this platform", log);
			Assert.Contains("JALTELIOOpenFeint is not supported on this platform", log);
			Assert.True(JalleTix_SocialSystem.Instance.JALTELIOGameCenter.IsEnableByUser());
			Assert.True(JalleTix_SocialSystem.Instance.JALTELIOOpenFeint.IsEnableByUser());

			// Each pair is a button and the level it must load. The main menu is restarted before
			// every click because each click leaves that scene.
			foreach (string[] go in new string[][] { new[] { "OptionsBtt", "Options" }, new[] { "TrophiesBtt", "TrophiesMenu" }, new[] { "MoreGamesBtt", "MoreGames" } })
			{
				s.Start("MainMenu");
				Assert.Contains("level " + go[1], s.Run("click " + go[0], "run 1", "show"));
			}
			s.Start("MainMenu");
			// Both play buttons print "Loading begin"; what tells them apart is the game mode each
			// one sets on the manager.
			Assert.Contains("Loading begin", s.Run("click PlayBtt", "run 1"));
			Assert.Equal(JalleTix_Manager.GameModes.Classic, JalleTix_Manager.Instance.CurrentGameMode);
			s.Start("MainMenu");
			Assert.Contains("Loading begin", s.Run("click PlayBonusBtt", "run 1"));
			Assert.Equal(JalleTix_Manager.GameModes.Bonus, JalleTix_Manager.Instance.CurrentGameMode);

			s.Start("MainMenu");
			// Escape on the main menu asks the application to quit, which the host records in
			// QuitRequested.
			Assert.Contains("Application.Quit", s.Run("key Escape", "run 2"));
			Assert.True(EngineHost.QuitRequested);
		}
	}

	[Fact]
	public void BoardIsSeededOnceAndPlayersScoresJoinBestFirstWithTheLastOneHighlighted()
	{
		using (Session s = new Session("MainMenu"))
		{
			// What the score pop-up does at game over: the name (cut to 12 letters past 13), the
			// score reported to its board, the last score stored.
			JALTELIOSocialLocalLocalUser player = new JALTELIOSocialLocalLocalUser();
			// This name has 18 letters, so the board will show only its first 12.
			player.userName = "AVeryLongRunerName";
			JalleTix_SocialSystem.Instance.JalleTixSocialLocal.localUser = player;
			// One score goes to each board; the menu lists both boards merged into a single
			// ranking.
			JalleTix_SocialSystem.Instance.ReportScoreToAll(18000, JalleTix_SocialSystem.Instance.LEADERSBOARD_BONUS);
			JalleTix_SocialSystem.Instance.ReportScoreToAll(12000, JalleTix_SocialSystem.Instance.LEADERSBOARD_CLASSIC);
			// The stored last score decides which row gets the " *" mark, here the 18000 row.
			PlayerPrefs.SetInt("mLastScore", 18000);

			s.Start("MainMenu");
			string shown = s.Run("run 1", "show");
			string[] board = Items(shown, "ScoreList");
			Assert.Equal(21, board.Length);
			// 18000 ranks just below the top seeded 19569, which makes it row 2. It carries the
			// mark because it equals mLastScore.
			Assert.Equal("2 - AVeryLongRun 18000 *", board[1]);
			// 12000 falls below four seeded scores, giving row 6. It is unmarked because it is not
			// the last score.
			Assert.Equal("6 - AVeryLongRun 12000", board[5]);
			// The merged list now has 23 scores but the board still shows 21 rows, so the last two
			// seeded rows drop off the end.
			Assert.Equal("21 - LONGER 987", board[20]);
			// This seeded row appears only once, moved down to rank 3 rather than seeded a second
			// time on the restart.
			Assert.Single(board, "3 - Ferran 17546");
			Assert.StartsWith("ScoreList [list 0.10]", Line(shown, "ScoreList"));
			// Every other row has its strip.
			UIScrollList list = Host.Find("ScoreList").GetComponent<UIScrollList>();
			Assert.True(list.items[1].GetComponent<ScoreItemRefs>().Strip.enabled);
			// Row 1 has its strip enabled and row 2 does not, which is the alternating pattern.
			Assert.False(list.items[2].GetComponent<ScoreItemRefs>().Strip.enabled);
		}
	}

	[Fact]
	public void FacebookToggleFlipsItsStateAndStoredFlagAndThePopUpsClose()
	{
		using (Session s = new Session("MainMenu"))
		{
			// The pre-login pop-up of the first start sits in front of the camera.
			Assert.InRange(Host.Find("FacebookPopUp(Clone)").transform.localPosition.x, -1f, 1f);
			Assert.Contains("FacebookBtt [toggle]: UnactiveF", s.Run("click FacebookBtt", "run 1", "show"));
			// The toggle's state is stored as 0 or 1 under this key, and the next click stores 1
			// again.
			Assert.Equal(0, PlayerPrefs.GetInt("JALTELIOFacebookmIsEnableByUser"));
			Assert.Contains("FacebookBtt [toggle]: ActiveF", s.Run("click FacebookBtt", "run 1", "show"));
			Assert.Equal(1, PlayerPrefs.GetInt("JALTELIOFacebookmIsEnableByUser"));

			// The pre-login pop-up: Connect closes it and ends the first-run forcing of Facebook on,
			// so the flag toggled off shows again on the next start; Back turns Facebook off.
			Assert.DoesNotContain("BuyBtt", s.Run("click BuyBtt", "run 1", "click FacebookBtt", "run 1", "show"));
			// This stored 1 is what stops later starts from forcing the toggle on.
			Assert.Equal(1, PlayerPrefs.GetInt("FB_FirstRoot"));
			s.Start("MainMenu");
			// On restart the stored 0 is shown as it is, with no forcing back to ActiveF.
			Assert.Contains("FacebookBtt [toggle]: UnactiveF", s.Run("run 1", "show"));
			// The toggle goes back on first, so the false flag read afterwards comes from Back and
			// not from the earlier toggle-off.
			s.Run("click FacebookBtt", "run 1");
			Assert.DoesNotContain("BackBtt", s.Run("click BackBtt", "run 1", "show"));
			Assert.False(JalleTix_SocialSystem.Instance.JALTELIOFacebook.IsEnableByUser());

			// The buy pop-up only opens when the bonus mode is not bought (never, as written).
			GameObject buy = ((ScriptMainMenu)UnityEngine.Object.FindObjectOfType(typeof(ScriptMainMenu))).BuyPopUp;
			foreach (string button in new string[] { "Buy_BackBtt", "Buy_BuyBtt" })
			{
				// Each click hides the pop-up, so it is made visible again before every button is
				// tried.
				buy.SetActiveRecursively(true);
				Assert.Contains(button, s.Run("show"));
				Assert.DoesNotContain("Buy_", s.Run("click BuyPopUp/" + button, "run 1", "show"));
			}
		}
	}

	[Fact]
	public void OptionsTogglesShowStoreAndApplyTheSettingsAndItsButtonsLeadOn()
	{
		using (Session s = new Session("MainMenu"))
		{
			// Stored before Options starts, so the scene reads music off on its first frame.
			PlayerPrefs.SetInt("pMusicEnabled", 0);
			s.Start("Options");
			string shown = s.Run("run 1", "show");
			Assert.Contains("MusicBtt [toggle]: Unactivated", shown);
			Assert.Contains("SndFXBtt [toggle]: Activated", shown);
			Assert.Contains("txtbtt_GC: Game Center: OFF", shown);
			Assert.Contains("MusicMenus [sound]: silent", shown);

			// One round of clicks flips all four settings at once, and a single show then checks
			// every label.
			shown = s.Run("click MusicBtt", "click SndFXBtt", "click GameCenterBtt", "click OpenFeintBtt", "run 1", "show");
			Assert.Contains("MusicBtt [toggle]: Activated", shown);
			Assert.Contains("SndFXBtt [toggle]: Unactivated", shown);
			Assert.Contains("txtbtt_GC: Game Center: ON", shown);
			Assert.Contains("txtbtt_OF: OpenFeint: ON", shown);
			Assert.Contains("MusicMenus [sound]: playing", shown);
			Assert.False(UIManager.instance.EZGUI_SndFXEnabled);
			// Read in the order music, sound, game center, open feint: only sound effects ends up
			// stored off.
			Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { "pMusicEnabled", "pSndFXEnabled", "JALTELIOGameCentermIsEnableByUser", "JALTELIOOpenFeintmIsEnableByUser" }.Select(k => PlayerPrefs.GetInt(k)));

			// The second round flips music, sound and game center back but leaves open feint on,
			// so only three settings change.
			shown = s.Run("click MusicBtt", "click SndFXBtt", "click GameCenterBtt", "run 1", "show");
			Assert.Contains("MusicBtt [toggle]: Unactivated", shown);
			Assert.Contains("txtbtt_GC: Game Center: OFF", shown);
			Assert.Contains("MusicMenus [sound]: silent", shown);
			// EZGUI's sound flag follows the sound-effects toggle in both directions.
			Assert.True(UIManager.instance.EZGUI_SndFXEnabled);
			Assert.Equal(0, PlayerPrefs.GetInt("pMusicEnabled"));
			Assert.False(JalleTix_SocialSystem.Instance.JALTELIOGameCenter.IsEnableByUser());

			// Credits returns to Options and Options returns to the main menu, so the two Backs
			// lead to different levels.
			Assert.Contains("level Credits", s.Run("click CreditsBtt", "run 1", "show"));
			Assert.Contains("level Options", s.Run("click BackBtt", "run 1", "show"));
			Assert.Contains("level MainMenu", s.Run("click BackBtt", "run 1", "show"));
		}
	}

	[Fact]
	public void VolumesStepThroughTheArrowsClampAndComeBackOnTheNextStart()
	{
		using (Session s = new Session("Options"))
		{
			// Two presses sent with no steps between them. The first lowers the volume and
			// disables the arrow, so the second one is lost.
			string shown = s.Run("run 1", "send OptionsControl ButtonsLineLeft", "send OptionsControl ButtonsLineLeft", "show");
			Assert.Contains("MusicVolume_ARROW_1 [button DISABLED]", shown);
			// After 24 steps the arrow is enabled again; the loops below wait 25 steps per press
			// so that no press is lost.
			shown = s.Run("run 24", "show");
			Assert.Contains("MusicVolume_ARROW_1 [button]", shown);
			Assert.Contains("MusicVolume [button]: 7", shown); // the second press hit a disabled arrow

			// From 7, seven presses reach 0 and the eighth is held at the bottom.
			for (int i = 0; i < 8; i++)
			{
				s.Run("send OptionsControl ButtonsLineLeft", "run 25");
			}
			Assert.Contains("MusicVolume [button]: 0", s.Run("show"));
			// The stored value is the level divided by 10, so level 0 stores 0f.
			Assert.Equal(0f, PlayerPrefs.GetFloat("AudioVolume_MusicBackGround"));

			// Up moves the focus from the music row to the sound row, so the arrows below change
			// the sound volume.
			s.Run("send OptionsControl ButtonsLineUp");
			// From the default 8, three presses would give 11; the level stops at 10, which stores
			// 1f.
			for (int i = 0; i < 3; i++)
			{
				s.Run("send OptionsControl ButtonsLineRight", "run 25");
			}
			Assert.Contains("SndVolume [button OVER]: 10", s.Run("show"));
			Assert.Equal(1f, PlayerPrefs.GetFloat("AudioVolume_SoundFX"));

			// A restart in the same folder reads both stored volumes back.
			s.Start("Options");
			shown = s.Run("run 1", "show");
			Assert.Contains("MusicVolume [button]: 0", shown);
			Assert.Contains("SndVolume [button]: 10", shown);
		}
	}

	[Fact]
	public void OptionsFocusStopsAtBothEndsAndTheLanguageCyclesBothWays()
	{
		using (Session s = new Session("Options"))
		{
			// Three Ups from the music row go music, then sound, then language, and the third Up
			// is ignored at the top. No volume changes along the way.
			string shown = s.Run("run 1", "send OptionsControl ButtonsLineUp", "send OptionsControl ButtonsLineUp", "send OptionsControl ButtonsLineUp", "show");
			Assert.Contains("Language [button OVER]: es", shown);
			Assert.Contains("SndVolume [button]: 8", shown);

			// Left and Right on the language row step through the languages in opposite
			// directions, so one of each returns to "es".
			Assert.Contains("Language [button OVER]: ge", s.Run("send OptionsControl ButtonsLineLeft", "run 25", "show"));
			Assert.Contains("Language [button OVER]: es", s.Run("send OptionsControl ButtonsLineRight", "run 25", "show"));

			// Three Downs from the language row go to sound, then to music, and the third Down is
			// ignored at the bottom.
			for (int i = 0; i < 3; i++)
			{
				s.Run("send OptionsControl ButtonsLineDown");
			}
			shown = s.Run("show");
			Assert.Contains("MusicVolume [button OVER]: 8", shown);
			Assert.Contains("Language [button]", shown);
		}
	}

	[Fact]
	public void TrophiesShowTheStoredStatisticsAndOneItemPerAchievement()
	{
		using (Session s = new Session("MainMenu"))
		{
			// What finished games stored: statistics, one achievement done, one half done.
			PlayerPrefs.SetInt("GamesPlayed", 7);
			// 3960 seconds is 66 minutes, which the menu shows as 1h:06m.
			PlayerPrefs.SetInt("SecondsPlayed", 3960);
			// 59 seconds is under a minute, so it shows as 0h:00m; seconds are dropped, not
			// rounded.
			PlayerPrefs.SetInt("SecondsBonusPlayed", 59);
			PlayerPrefs.SetInt("LocalBestScore", 23456);
			PlayerPrefs.SetInt("JALTELIOSocialLocalAchievementIDKEYJALTELIOSocialLocal_A_Deft", 100);
			// At 50 this achievement is half done, so it counts toward neither the total nor the
			// mark.
			PlayerPrefs.SetInt("JALTELIOSocialLocalAchievementIDKEYJALTELIOSocialLocal_A_NiceWalk", 50);

			string shown = s.Run("click TrophiesBtt", "run 1", "show");
			Assert.Contains("txt_GamesPlayed: Games played 7", shown);
			Assert.Contains("txt_SecondsPlayed: Time played 1h:06m", shown);
			Assert.Contains("txt_SecondsPlayedBonus: Bonus time 0h:00m", shown);
			Assert.Contains("txt_BestScore: High Score 23456", shown);
			// Only Deft, stored at 100, counts as a won trophy; the total is the 23 achievements.
			Assert.Contains("txt_TotalTrophies: Trophies 1 / 23", shown);
			string[] trophies = Items(shown, "TrophyList");
			Assert.Equal(23, trophies.Length);
			// Entries are the title and the description joined by two spaces.
			Assert.Equal("Nice Walk  Score more than 10000 points in Classic mode", trophies[0]);
			// Deft sits fifth and ends in " *", the mark for a completed achievement.
			Assert.Equal("Deft  Run 120 seconds without hitting an obstacle *", trophies[4]);
			Assert.Single(trophies, t => t.EndsWith("*"));
			Assert.Contains("level MainMenu", s.Run("click BackBtt", "run 1", "show"));

			// A hidden trophy not won yet is left out; the ones after it keep their own texts.
			((JALTELIOSocialLocalAchievement)JalleTix_SocialSystem.Instance.ACHIEVEMENTS_NiceWalk).hidden = true;
			// Loading the menu again rebuilds the list, so the hidden flag set just above takes
			// effect.
			trophies = Items(s.Run("load TrophiesMenu", "run 2", "show"), "TrophyList");
			// Leaving out the unwon hidden NiceWalk removes one entry and moves Deft from index 4
			// to 3.
			Assert.Equal(22, trophies.Length);
			Assert.Equal("Deft  Run 120 seconds without hitting an obstacle *", trophies[3]);
		}
	}

	[Fact]
	public void CreditsHoldEveryCreditsLineAndScrollAroundBackToOptions()
	{
		using (Session s = new Session("Credits"))
		{
			string text = s.Run("run 600", "show");
			// Reads the localization file copied next to the test binaries and keeps the text
			// after the first '=' of every Credits_ key.
			string[] credits = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"))
				.Where(l => l.StartsWith("Credits_")).Select(l => l.Substring(l.IndexOf('=') + 1)).ToArray();
			Assert.Equal(38, credits.Length);
			foreach (string line in credits)
			{
				// Show prints each credits line after a ')' and before the two characters
				// backslash and n, so the match needs both ends.
				Assert.Contains(")" + line + "\\n", text);
			}
			// After 600 steps the list reports 0.50.
			Assert.StartsWith("CreditsList [list 0.50]", Line(text, "CreditsList"));

			// After another 600 steps it reaches 1.00, and one more step wraps it to 0.00.
			Assert.StartsWith("CreditsList [list 1.00]", Line(s.Run("run 600", "show"), "CreditsList"));
			Assert.StartsWith("CreditsList [list 0.00]", Line(s.Run("run 1", "show"), "CreditsList"));
			// An unchanged show length means scrolling neither rebuilt the credits nor appended to
			// them.
			Assert.Equal(text.Length, s.Run("show").Length); // built once
			Assert.Contains("level Options", s.Run("click BackBtt", "run 1", "show"));
		}
	}

	[Fact]
	public void MoreGamesButtonsOpenTheirAddressesAndBackGoesToTheMainMenu()
	{
		using (Session s = new Session("MoreGames"))
		{
			string log = s.Run("click Game1Btt", "click Game2Btt", "click Game3Btt", "click Game4Btt", "run 1");
			// The 36 characters cut off are the whole "OpenURL: " prefix with the address, leaving
			// only the page name, and ".html" is removed. The order of the names follows the four
			// clicks.
			Assert.Equal(new[] { "babel", "lkoae1", "hog", "cardboard" }, log.Split('\n').Where(l => l.StartsWith("OpenURL: http://games.example/redir/")).Select(l => l.Trim().Substring(36).Replace(".html", "")));
			Assert.Contains("level MainMenu", s.Run("click BackBtt", "run 1", "show"));
		}
	}

	[Fact]
	public void SelectMenusWalkTheirButtonsSetModeAndCharacterAndTheMainMenuShowsTheLastScore()
	{
		using (Session s = new Session("Menu_SelectGameMode"))
		{
			// Down at the end of the mode buttons keeps the highlight on Mode1, and the next
			// assert shows no over sound plays.
			string shown = s.Run("run 1", "send ModeMenu ButtonsLineDown", "show");
			Assert.Contains("Mode1Btt [button OVER]", shown);
			Assert.Contains("Mode1Btt [sound]: silent", shown); // stopped at the end: no over sound
			// The forward button moves the highlight to Mode2 and plays that button's over sound.
			shown = s.Run("click ModeForwardBtn", "run 1", "show");
			Assert.Contains("Mode2Btt [button OVER]", shown);
			Assert.Contains("Mode1Btt [button]", shown);
			Assert.Contains("Mode2Btt [sound]: playing", shown);
			// Three more forward presses leave the highlight on the forward button itself.
			shown = s.Run("click ModeForwardBtn", "click ModeForwardBtn", "click ModeForwardBtn", "run 1", "show");
			Assert.Contains("ModeForwardBtn [button OVER]", shown);

			// Clicking Mode2 both selects Bonus and loads the character menu.
			Assert.Contains("level Menu_SelectCharacter", s.Run("click Mode2Btt", "run 1", "show"));
			Assert.Equal(JalleTix_Manager.GameModes.Bonus, JalleTix_Manager.Instance.CurrentGameMode);
			shown = s.Run("click CharacterForwardBtn", "click CharacterForwardBtn", "click CharacterForwardBtn", "run 1", "show");
			Assert.Contains("Character3Btt [button OVER]", shown);
			// Three forward presses reach Character3 and three back presses return to Character1,
			// covering both ends.
			Assert.Contains("Character1Btt [button OVER]", s.Run("click CharacterBackBtn", "click CharacterBackBtn", "click CharacterBackBtn", "run 1", "show"));

			Assert.Contains("level Menu_Select_Level", s.Run("click Character3Btt", "run 1", "show"));
			// Character3 selects Piripi for the first player.
			Assert.Equal(JalleTix_Manager.CharactersTypes.Piripi, JalleTix_Manager.Instance.mPlayers[0].mCharacterType);
			Assert.Contains("Level3Btt [button OVER]", s.Run("click LevelForwardBtn", "click LevelForwardBtn", "click LevelForwardBtn", "run 1", "show"));
			Assert.Contains("Level1Btt [button OVER]", s.Run("click LevelBackBtn", "click LevelBackBtn", "click LevelBackBtn", "run 1", "show"));

			// The score pop-up stores the last game's score so.
			PlayerPrefs.SetInt("mLastScore", 4321);
			s.Start("MainMenu");
			Assert.Contains("txt_LastScore: Last Score: 4321", s.Run("run 1", "show"));
			// Sending the message works like clicking the bonus button: it sets Bonus and starts
			// loading.
			Assert.Contains("Loading begin", s.Run("send MainMenuControl PlayBonus_Button", "run 1"));
			Assert.Equal(JalleTix_Manager.GameModes.Bonus, JalleTix_Manager.Instance.CurrentGameMode);
		}
	}

	[Fact]
	public void ShopStoresTheBonusPurchaseAndGoesToTheStartScreen()
	{
		using (Session s = new Session("Tienda"))
		{
			Assert.Contains("level Escena0", s.Run("click BuyBtt", "run 1", "show"));
			// Buying stores the flag as 1 and sends the game to the start screen.
			Assert.Equal(1, PlayerPrefs.GetInt("comprobonus"));
		}
	}

	[Fact]
	public void OneMusicPlayerCarriesOnAcrossMenusAndTheSourcesFollowTheirSetting()
	{
		using (Session s = new Session("MainMenu"))
		{
			s.Run("run 1");
			AudioSource music = Music();
			Assert.True(music.isPlaying);
			// All three menu sources play on the first start, with music and sound on by default.
			Assert.True(Host.Find("MenuAmbience").audio.isPlaying);
			Assert.True(Host.Find("MenuWelcome").audio.isPlaying);
			s.Run("click OptionsBtt", "run 2");
			Assert.Same(music, Music());
			// Only one MusicMenus object exists after Options loads, so the player carried over
			// and no second copy was created.
			Assert.Single(EngineHost.SceneObjects, go => go.name == "MusicMenus");
			Assert.True(music.isPlaying);

			// Music off in Options: the player pauses and stays silent back in the main menu.
			s.Run("click MusicBtt", "click BackBtt", "run 2");
			Assert.Same(music, Music());
			Assert.False(music.isPlaying);
			Assert.False(Host.Find("MenuAmbience").audio.isPlaying);

			// Next start, music off and sound off: nothing plays, EZGUI's sounds are off too.
			PlayerPrefs.SetInt("pSndFXEnabled", 0);
			s.Start("MainMenu");
			// The ambience is stopped by hand; with music off it must stay stopped.
			s.Run("run 1", "send MenuAmbience sndStop", "run 1");
			Assert.False(Music().isPlaying);
			Assert.False(Host.Find("MenuAmbience").audio.isPlaying);
			Assert.False(Host.Find("MenuWelcome").audio.isPlaying);
			Assert.False(UIManager.instance.EZGUI_SndFXEnabled);

			// Music on: the keep-playing source starts again when stopped.
			PlayerPrefs.SetInt("pMusicEnabled", 1);
			s.Start("MainMenu");
			// With music on, the ambience restarts itself after the same stop.
			s.Run("run 1", "send MenuAmbience sndStop", "run 1");
			Assert.True(Host.Find("MenuAmbience").audio.isPlaying);
		}
	}
}
