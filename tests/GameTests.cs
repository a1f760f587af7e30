/*
 * A game from the loading screen to the score pop-up and the editor's test runs,
 * played through the host; then the rules they rest on (level layout, jump buffer, one-way
 * platform, score formula, bonus choice, hit clock, stored name). The scene's graphs are played
 * by send and fsm. The tutorial tip freezes the hero from 5 s to 8 s of every game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	const float Ground = -13.87f;

	static Vector3 Pos(Session s, string name)
	{
		Match m = Regex.Match(s.Run("pos " + name), @"\((\S+), (\S+), (\S+)\)");
		return new Vector3(F(m.Groups[1].Value), F(m.Groups[2].Value), F(m.Groups[3].Value));
	}

	static float F(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Near(float expected, float actual, float tolerance)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	static int Count(string text, string part)
	{
		return text.Split(new string[] { part }, StringSplitOptions.None).Length - 1;
	}

	static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>The highest y of the hero over the next frames.</summary>
	static float Peak(Session s, int frames)
	{
		Transform hero = Host.Find("HERO").transform;
		float top = hero.position.y;
		for (int i = 0; i < frames; i++)
		{
			s.Run("run 1");
			top = Math.Max(top, hero.position.y);
		}
		return top;
	}

	static void RunTo(Session s, float x)
	{
		Transform hero = Host.Find("HERO").transform;
		while (hero.position.x < x)
		{
			s.Run("run 1");
		}
	}

	/// <summary>The editor's Test on a library pattern kept in the player's Patterns folder.</summary>
	static void TestPattern(Session s, string id)
	{
		Directory.CreateDirectory(Path.Combine(s.Folder, "Patterns"));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", id + ".txt"), Path.Combine(s.Folder, "Patterns", id + ".txt"));
		s.Run("type txt_Open " + id, "send Editor Click_Open", "send Editor Click_Test", "run 2");
	}

	[Fact]
	public void LoadingScreenLoadsTheGame()
	{
		using (Session s = new Session("MainMenu"))
		{
			string shown = s.Run("load LoadingPRE", "run 1", "show");
			Assert.Contains("Loading begin", shown);
			Assert.Contains("level MainGameLoop", shown);
		}
	}

	[Fact]
	public void PatternsArePlacedAheadOfTheHeroAndTheBackgroundsFollow()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			Assert.Contains("ID: PSegment", s.Run("run 10", "show"));
			// The five pooled floors are used before any new one is made.
			Assert.Equal(7, Array.FindAll(EngineHost.SceneObjects, go => go.name == "Platform_0(Clone)").Length);
			Assert.Contains("ID: ASegment", s.Run("run 1190", "show"));
			Vector3 hero = Pos(s, "HERO");
			Vector3 cam = Pos(s, "Main Camera");
			Near(hero.x, cam.x, 0.6f);
			float end = 0f;
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				if (go.name == "Platform_0(Clone)" && go.active)
				{
					end = Math.Max(end, go.transform.position.x + 2f);
				}
			}
			Assert.True(end >= hero.x + 25f);
			Assert.Equal(new Vector3(75f, -7.5f, 1f), Pos(s, "GravelPitMan"));
			Assert.Equal(70f, Pos(s, "ASegmentTrigger(Clone)").x);
			// The gravel pit's three stone fragments lie on the hero's way.
			Assert.Equal(3, Array.FindAll(EngineHost.SceneObjects, go => go.name == "StoneFragmentItem(Clone)" && go.active && go.transform.position.x > 56f && go.transform.position.x < 84f && go.transform.position.y < Ground + 1f).Length);
			// Backgrounds at half the camera's pace around the next A (111.1 + 55.1) and B (559.1 + 55.1).
			Near(83.1f + cam.x / 2f, Pos(s, "GravelPitBG").x, 0.1f);
			Near(307.1f + cam.x / 2f, Pos(s, "TowerBG").x, 0.1f);
			Near(cam.x / 2f, Pos(s, "Dunes").x, 0.1f);
			Near(cam.x * 0.01f, Host.Find("Sky").renderer.material.mainTextureOffset.x, 0.01f);
			Assert.Contains("ID: TSegment", s.Run("run 600", "show"));
			Assert.Contains("nopuede: True", s.Run("key P", "run 2"));
			Assert.Contains("nopuede: False", s.Run("key P", "run 2"));
		}
	}

	[Fact]
	public void LevelLayout_TenLevelsOfABAndBAPatternsEachWithAGodPower()
	{
		int[] ab = { 14, 15, 15, 16, 16, 17, 18, 19, 20, 21 };
		int[] ba = { 10, 11, 11, 12, 13, 13, 14, 15, 16, 17 };
		FieldInfo field = typeof(LevelPatternsManager_Control).GetField("PatternsForThisGame", BindingFlags.NonPublic | BindingFlags.Instance);
		using (Session s = new Session("MainGameLoop"))
		{
			for (int game = 1; game <= 3; game++)
			{
				s.Run("run 1");
				LevelPatternsManager_Control m = Find<LevelPatternsManager_Control>();
				List<cPattern> run = (List<cPattern>)field.GetValue(m);
				bool tutorial = game < 3;
				int i = tutorial ? 2 : 1;
				Assert.All(run.GetRange(0, i), p => Assert.Equal("PSegment", p.ID));
				Assert.Equal(20, m.Dest_Positions.Count);
				for (int level = 0; level < 10; level++)
				{
					Assert.Equal("ASegment", run[i].ID);
					Near(28f * i + 55.1f, m.ASegmentsPositions[level], 0.01f);
					Assert.Equal(m.ASegmentsPositions[level], m.Dest_Positions[2 * level]);
					i += level == 0 && tutorial ? 2 : 1;
					Assert.Equal(level == 0 && tutorial ? "TSegment" : "ASegment", run[i - 1].ID);
					bool godPower = false;
					for (int k = 0; k < ab[level]; k++, i++)
					{
						Assert.True(run[i].IncludeInABSegment && run[i].ID.Length == 2);
						godPower |= m.ContainsGPowers(run[i]);
					}
					Assert.True(godPower);
					Assert.Equal("BSegment", run[i].ID);
					Near(28f * i + 55.1f, m.BSegmentsPositions[level], 0.01f);
					Assert.Equal(m.BSegmentsPositions[level], m.Dest_Positions[2 * level + 1]);
					i++;
					for (int k = 0; k < ba[level]; k++, i++)
					{
						Assert.True(run[i].IncludeInBASegment);
					}
				}
				Assert.Equal(run.Count, i);
				s.Run("load MainGameLoop");
			}
		}
	}

	[Fact]
	public void HeroRunsAtTheLevelSpeedJumpsAndDoubleJumps()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			s.Run("run 60");
			Vector3 a = Pos(s, "HERO");
			s.Run("run 120");
			Vector3 b = Pos(s, "HERO");
			Near(2.4f * 2f, b.x - a.x, 0.05f);
			Near(Ground, b.y, 0.01f);
			// Past the tip: a mouse press on the ground does not jump; Space does, and the hero lands.
			s.Run("run 340", "mouse 480 320");
			Near(Ground, Peak(s, 20), 0.01f);
			tk2dAnimatedSprite sprite = Host.Find("HeroSprite").GetComponent<tk2dAnimatedSprite>();
			s.Run("key Space", "run 1");
			Assert.Equal("JumpNoStone", sprite.CurrentClipName);
			Near(Ground + 1f, Peak(s, 40), 0.1f);
			Near(Ground, Pos(s, "HERO").y, 0.01f);
			Assert.Equal("RunNoStone", sprite.CurrentClipName);
			// A mouse press in the air double-jumps: about 3.1 above the ground.
			s.Run("key Space", "run 8", "mouse 480 320");
			Near(Ground + 3.1f, Peak(s, 30), 0.1f);
			Vector3 shadow = Pos(s, "HeroShadow");
			Near(-14.87f + 0.3f, shadow.y, 0.01f);
			Assert.Equal(Pos(s, "HERO").x, shadow.x);
			s.Run("run 30");
			Assert.Equal(1, Find<HeroMovement>().doubleJump_Counter);
			// The speed-edit key raises this level's speed and stores it.
			Assert.Contains("SpeedValue: 2.5", s.Run("run 60", "key KeypadPlus", "run 2", "show"));
			Assert.Equal(2.5f, PlayerPrefs.GetFloat("Speed0"), 3);
			a = Pos(s, "HERO");
			s.Run("run 60");
			Near(2.5f, Pos(s, "HERO").x - a.x, 0.03f);
			// Quicksand sinks the sprite until its offset passes MaxOffset (-0.1, half a second); then no more jumps, the graph is told.
			Transform heroSprite = Host.Find("HeroSprite").transform;
			float top = heroSprite.localPosition.y;
			s.Run("send HERO QuicksandEnter", "run 10");
			Assert.True(heroSprite.localPosition.y < top - 0.1f);
			Assert.Contains("FSM on HERO: event ObstacleHitQuickSand", s.Run("run 30"));
			Near(top, heroSprite.localPosition.y, 0.001f);
			s.Run("key Space");
			Near(Ground, Peak(s, 20), 0.01f);
		}
	}

	[Fact]
	public void JumpBuffer_APressJustBeforeLandingStillJumps()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			// A jump lasts 34 frames: pressed 8 frames (0.13 s) before landing, it jumps again.
			s.Run("run 540", "key Space", "run 26", "key Space", "run 20");
			Assert.True(Pos(s, "HERO").y > Ground + 0.5f);
			// Pressed 25 frames (0.42 s) before landing, past the 0.25 s buffer: it stays down.
			s.Run("run 60", "key Space", "run 9", "key Space", "run 40");
			Near(Ground, Pos(s, "HERO").y, 0.01f);
		}
	}

	[Fact]
	public void OneWayPlatform_LetsTheRisingHeroThroughAndHoldsItFromAbove()
	{
		using (Session s = new Session("PatternsEditor"))
		{
			// The editor's Test of pattern 05: a table (3 wide, bottom -12.25, top -11.75) at
			// x = 42.47, 70.47, ... after the A segment.
			TestPattern(s, "05");
			Assert.Contains("ID: 05", s.Run("run 60", "show"));
			RunTo(s, 41.7f);
			s.Run("key Space");
			Near(Ground + 1f, Peak(s, 40), 0.1f);
			Assert.True(Host.Find("TablePlatform(Clone)").GetComponent<Collider>().isTrigger);
			Near(Ground, Pos(s, "HERO").y, 0.01f);
			// With the long-jump bonus, a jump goes half as high again and a double jump lands on the next table.
			RunTo(s, 67.2f);
			s.Run("send HERO DoBonus_LongJump", "key Space");
			Near(Ground + 1.55f, Peak(s, 21), 0.1f);
			s.Run("mouse 480 320", "run 60");
			Near(-10.75f, Pos(s, "HERO").y, 0.01f);
			Near(-11.75f + 0.3f, Pos(s, "HeroShadow").y, 0.01f);
		}
	}

	[Fact]
	public void Score_GrowsWithDistanceTimesTheStoneMultiplier()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			HeroControl hero = Find<HeroControl>();
			foreach (int stones in new int[] { 0, 3 })
			{
				s.Run("run 60");
				float x = hero.transform.position.x;
				float score = hero.mScore;
				s.Run("run 60");
				float expected = 0.01f * (x + hero.transform.position.x) / 2f * (stones + 1);
				Near(expected, hero.mScore - score, expected * 0.03f);
				s.Run("send HERO PlayGiveStone", "send HERO PlayGiveStone", "send HERO PlayGiveStone");
			}
			Assert.Contains("ScoreText: " + (int)hero.mScore, s.Run("run 1", "show"));
		}
	}

	[Fact]
	public void StonesSetTheMultiplierAndTheTowerPaysForThem()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			HeroControl hero = Find<HeroControl>();
			HUD_Control hud = Find<HUD_Control>();
			Assert.Contains("ScoreMultiplier: x2", s.Run("run 2", "send HERO PlayGiveStone", "run 1", "show"));
			Assert.True(hero.Stone_1.active && !hero.Stone_2.active);
			Assert.Equal("RunStone", Host.Find("HeroSprite").GetComponent<tk2dAnimatedSprite>().CurrentClipName);
			// Fragments: with one stone and two fragments, the first slot is hidden, the second full.
			s.Run("fsm HERO CurrentStoneFragments 2", "send HERO ReCalculateMultiplierBonus");
			Assert.False(hud.Sprite_StoneFragment_1.renderer.enabled);
			Assert.Equal(3, hud.Sprite_StoneFragment_2.spriteId);
			Assert.Equal(2, hud.Sprite_StoneFragment_3.spriteId);
			Assert.Contains("ScoreMultiplier: x4", s.Run("send HERO PlayGiveStone", "send HERO PlayGiveStone", "run 1", "show"));
			Assert.True(hero.Stone_3.active);
			// A fourth stone does not fit: 300 points instead.
			string shown = s.Run("send HERO PlayGiveStone", "run 1", "show");
			Assert.Equal(3, hero.mFSM.FsmVariables.GetFsmInt("CurrentStones").Value);
			Assert.Contains("ScoreAddedFX(Clone): +300", shown);
			// Passing the tower pays 200, 400 or 800 by the stones carried, and counts the lap.
			shown = s.Run("send HUD Set_SegmentAsettings", "send HUD Set_SegmentBsettings", "run 1", "show");
			Assert.Contains("ScoreAddedFX(Clone): +800 3 stones", shown);
			Assert.Contains("txt_TowerPassedCounter: 1", shown);
			Assert.Equal("TowerLap", hud.sp_TowerLapFX.CurrentClipName);
			Assert.True(hero.mScore > 1100f);
			shown = s.Run("fsm HERO CurrentStones 1", "send HERO ReCalculateMultiplierBonus", "send HUD Set_SegmentAsettings", "send HUD Set_SegmentBsettings", "run 1", "show");
			Assert.Contains("+200 1 stone", shown);
			Assert.Contains("txt_TowerPassedCounter: 2", shown);
			// An obstacle drops the stones: the graph empties the count, then asks for the multiplier.
			shown = s.Run("send HERO PlayDropStone", "fsm HERO CurrentStones 0", "send HERO ReCalculateMultiplierBonus", "run 1", "show");
			Assert.Contains("ScoreMultiplier: x1", shown);
			Assert.False(hero.Stone_1.active);
			// Getting a stone back: the multiplier follows once the effect has played.
			Assert.Contains("x1", s.Run("fsm HERO CurrentStones 1", "send HERO PlayGetStone", "run 1", "show"));
			Assert.Contains("x2", s.Run("run 30", "show"));
			// A stone destroyed: the destroy effect shows for 0.4 s, then the stones are counted again.
			s.Run("fsm HERO CurrentStones 0", "send HERO PlayDestroy", "run 1");
			Assert.True(hero.Stone_Destroy.active && !hero.Stone_1.active);
			Assert.Contains("x1", s.Run("run 30", "show"));
			Assert.False(hero.Stone_Destroy.active);
			// The game's 10th and last tower pays too.
			for (int tower = 3; tower < 10; tower++)
				s.Run("send HUD Set_SegmentAsettings", "send HUD Set_SegmentBsettings", "run 1");
			shown = s.Run("send HERO PlayGiveStone", "send HERO PlayGiveStone", "run 1", "send HUD Set_SegmentAsettings", "send HUD Set_SegmentBsettings", "run 1", "show");
			Assert.Contains("+400 2 stones", shown);
			Assert.Contains("txt_TowerPassedCounter: 10", shown);
		}
	}

	[Fact]
	public void BonusChoice_SixKindsNoRepeatInARowAndTheItemActivatesItsPower()
	{
		HeroControl.BonusItems[] kinds =
		{
			HeroControl.BonusItems.LongJump, HeroControl.BonusItems.Invulnerability, HeroControl.BonusItems.StoneMax,
			HeroControl.BonusItems.StoneFragment, HeroControl.BonusItems.MultiplierBonus, HeroControl.BonusItems.ScoreBonus
		};
		using (Session s = new Session("PatternsEditor"))
		{
			TestPattern(s, "00");
			s.Run("run 60");
			HeroControl hero = Find<HeroControl>();
			BonusRandomDirectlyNoHUD item = Host.Find("RandomBonusItem(Clone)").GetComponent<BonusRandomDirectlyNoHUD>();
			HeroControl.BonusItems last = item.mTypeBonus;
			int repeats = 0;
			for (int i = 0; i < 600; i++)
			{
				item.GetRandomBonusItem();
				Assert.Contains(item.mTypeBonus, kinds);
				repeats += item.mTypeBonus == last ? 1 : 0;
				last = item.mTypeBonus;
			}
			// A choice at random among six would repeat about 100 times.
			Assert.InRange(repeats, 0, 30);
			string log = s.Run("fsm HERO ColliderRandomBonus null", "send HERO ActivateBonusItem");
			Assert.Contains("gop in ColliderRandomBonus in playmaker", log);
			Assert.Contains("ItemGetted in HeroControl 1118 null", s.Run("fsm HERO ColliderRandomBonus HERO", "send HERO ActivateBonusItem"));
			s.Run("fsm HERO ColliderRandomBonus RandomBonusItem(Clone)", "send HERO ActivateBonusItem");
			Assert.Equal("GetBonus", hero.BonusCollectFX.CurrentClipName);
			foreach (HeroControl.BonusItems kind in kinds)
			{
				BonusPower power = (BonusPower)typeof(HeroControl).GetField("bp_" + kind).GetValue(hero);
				Assert.Equal(kind == item.mTypeBonus, power.mState == BonusPower.cState.Active);
			}
		}
	}

	[Fact]
	public void TutorialSignsInTheFirstTwoClassicGamesAndATipThatFreezesTheHero()
	{
		string[] signs =
		{
			"SignText: Pick up stones at the gravel pit.", "SignText: Tap to jump.", "SignText: Jump over obstacles or you will drop your stones.",
			"SignText: Tap again in the air to double jump.", "SignText: Every stone you carry multiplies your score."
		};
		using (Session s = new Session("MainGameLoop"))
		{
			// The tip shows from 5 s to 8 s and the hero stands still meanwhile.
			Assert.Contains("TutoTipText: Tap to jump.", s.Run("run 330", "show"));
			float x = Pos(s, "HERO").x;
			s.Run("run 120");
			Assert.Equal(x, Pos(s, "HERO").x);
			Assert.DoesNotContain("TutoTipText", s.Run("run 60", "show"));
			Assert.True(Pos(s, "HERO").x > x + 1f);
			string shown = s.Run("run 100", "show");
			Assert.Equal(1, Count(shown, "SignText"));
			Assert.Contains(signs[0], shown);
			for (int game = 1; game <= 3; game++)
			{
				shown = s.Run("run 2500", "show");
				Assert.Equal(game < 3 ? 5 : 0, Count(shown, "SignText"));
				for (int i = 0; i < 5 && game < 3; i++)
				{
					Assert.True(shown.IndexOf(signs[i]) > (i == 0 ? 0 : shown.IndexOf(signs[i - 1])));
				}
				// Jump shows one "Press Space" label, double jump two.
				Assert.Equal(game < 3 ? 3 : 0, Count(shown, ": Press Space\n"));
				s.Run("load MainGameLoop", "run 600");
			}
		}
	}

	[Fact]
	public void TwoMinutesWithoutAHitUnlockDeftOnceAndTheNextMessageWaitsItsTurn()
	{
		using (Session s = new Session("MainMenu"))
		{
			// 28 min played before: Long Distance Runner (30 min in all) comes 2 s after Deft.
			PlayerPrefs.SetInt("SecondsPlayed", 1678);
			s.Start("MainGameLoop");
			Assert.DoesNotContain("ALCANZADO LOGRO", s.Run("run 7195"));
			string log = s.Run("run 10");
			Assert.Contains("JALTELIOSocialLocal_A_Deft progress: 100", log);
			Assert.Equal(1, Count(log, "Called OnCompleteAchievement"));
			Assert.Contains("AchievementText: Deft", s.Run("show"));
			// The message slides up from 10 below the camera to 6.8 below it, then back down, and goes.
			Transform message = Host.Find("UnlockArchivementMsn(Clone)").transform;
			Assert.True(message.localPosition.y < -8f);
			s.Run("run 60");
			Near(-6.8f, message.localPosition.y, 0.01f);
			Assert.Contains("A_LongDistanceRunner progress: 100", s.Run("run 120"));
			s.Run("run 90");
			Assert.True(message.localPosition.y < -8f);
			// The second waits below until the first has gone, then slides in and out the same way.
			Assert.Contains("AchievementText: Long Distance Runner", s.Run("run 30", "show"));
			message = Host.Find("UnlockArchivementMsn(Clone)").transform;
			Assert.True(message.localPosition.y < -8f);
			s.Run("run 240");
			Near(-6.8f, message.localPosition.y, 0.01f);
			Assert.DoesNotContain("AchievementText", s.Run("run 240", "show"));
			Assert.DoesNotContain("ALCANZADO LOGRO", s.Run("run 600"));
			Assert.Contains("Deft  Run 120 seconds without hitting an obstacle *", s.Run("load TrophiesMenu", "run 3", "show"));
		}
	}

	[Fact]
	public void HitClock_AnObstacleHitRestartsTheTwoMinutes()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			Assert.DoesNotContain("A_Deft", s.Run("run 6000", "send HERO ReportHit", "run 7150"));
			Assert.Contains("A_Deft", s.Run("run 60"));
		}
	}

	[Fact]
	public void EscapePausesAndResumeGivesControlBackAtHalfSpeedFirst()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			// Not in the first 2 s.
			string shown = s.Run("run 60", "key Escape", "run 2", "show");
			Assert.Contains("timeScale 1", shown);
			Assert.Contains("GameMusic [sound]: playing", shown);
			shown = s.Run("run 60", "key Escape", "run 2", "show");
			Assert.Contains("timeScale 0", shown);
			Assert.Equal(Pos(s, "Main Camera"), Pos(s, "ButtonsRoot"));
			Assert.Contains("GameMusic [sound]: silent", shown);
			Assert.Contains("snd_Run [sound]: silent", shown);
			// No jump while paused; the hero stands still.
			Vector3 hero = Pos(s, "HERO");
			s.Run("key Space", "run 30");
			Assert.Equal(hero, Pos(s, "HERO"));
			shown = s.Run("click ResumeBtt", "run 1", "show");
			Assert.Contains("timeScale 0.5", shown);
			Assert.Contains("GameMusic [sound]: playing", shown);
			Assert.Contains("timeScale 0.5", s.Run("run 33", "show"));
			shown = s.Run("run 4", "show");
			Assert.Contains("timeScale 1", shown);
			Assert.Contains("snd_Run [sound]: playing", shown);
			s.Run("key Space");
			Assert.True(Peak(s, 20) > Ground + 0.8f);
			// Losing focus pauses too; Exit goes to the main menu.
			Assert.Contains("timeScale 0", s.Run("run 60", "focus false", "run 1", "show"));
			Assert.Contains("level MainMenu  time", s.Run("click ExitBtt", "run 3", "show"));
			Assert.Contains("timeScale 1", s.Run("show"));
		}
	}

	[Fact]
	public void ScorePopUpStoresTheGameAndPostsTheNamedScore()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			HeroControl hero = Find<HeroControl>();
			s.Run("run 60", "send HERO PlayGiveStone", "send HERO PlayGiveStone", "send HERO PlayGiveStone", "send HUD Set_SegmentAsettings", "send HUD Set_SegmentBsettings", "run 63");
			string shown = s.Run("send HUD ShowScorePopUp", "run 1", "show");
			int score = (int)hero.mScore;
			Assert.Contains("timeScale 0", shown);
			Assert.Contains("ScoreScreen_Score: Score: " + score + "\n", shown);
			Assert.Contains("ScoreScreen_Time: Time: 0 : 02", shown);
			Assert.Contains("NewRecord: New record!\n", shown);
			Assert.Equal(1, PlayerPrefs.GetInt("GamesPlayed"));
			Assert.Equal(2, PlayerPrefs.GetInt("SecondsPlayed"));
			Assert.Equal(score, PlayerPrefs.GetInt("LocalBestScore"));
			Assert.Equal(score, PlayerPrefs.GetInt("mLastScore"));
			Assert.DoesNotContain("NameField", s.Run("type NameField Bob", "click RegisterBtt", "run 1", "show"));
			Assert.Equal("Bob", PlayerPrefs.GetString("NameRegistered", string.Empty));
			// The buy button is hidden, as the bonus mode counts as bought; its pop-up opens and closes.
			Assert.DoesNotContain("BuyBonusBtt", shown);
			Assert.Contains("Buy_BuyBtt [button]: Buy", s.Run("send HUD Score_BuyBonusMode_Click", "run 1", "show"));
			Assert.DoesNotContain("Buy_BuyBtt", s.Run("click Buy_BackBtt", "run 1", "show"));
			Assert.Contains("BuyBtt [button]: Connect", s.Run("click ShareFBBtt", "run 1", "show"));
			shown = s.Run("click MainMenuBtt", "run 3", "show");
			Assert.Contains("level MainMenu", shown);
			Assert.Contains("Bob " + score, shown);
		}
	}

	[Fact]
	public void Name_OneLetterIsNotStoredAndTheStoredNameIsUsedNextGame()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			s.Run("run 60", "send HUD ShowScorePopUp", "type NameField A", "click RegisterBtt", "run 1");
			Assert.False(PlayerPrefs.HasKey("NameRegistered"));
			s.Run("type NameField Al", "click RegisterBtt", "run 1");
			string shown = s.Run("click PlayAgainBtt", "run 3", "show");
			Assert.Contains("Loading begin", shown);
			Assert.Contains("level MainGameLoop", shown);
			shown = s.Run("run 60", "send HUD ShowScorePopUp", "run 1", "show");
			Assert.Contains("preName: Al", shown);
			Assert.Contains("ReportedScore 0 on Board: JALTELIOSocialLocal_L_Classic", shown);
			Assert.DoesNotContain("NameField", shown);
			Assert.Equal(2, PlayerPrefs.GetInt("GamesPlayed"));
		}
	}

	[Fact]
	public void EditorTestLevelBuildsThatLevelAloneAndTellsTheGraph()
	{
		using (Session s = new Session("PatternsEditor"))
		{
			List<string> ids = new List<string>();
			string shown = s.Run("type txt_TestLevel 0", "send Editor Click_TestAllPatternsByLevel", "run 2", "show");
			for (int i = 0; i < 95; i++, shown = s.Run("run 60", "show"))
			{
				string id = Regex.Match(shown, @"txt_PatternID: ID: (\S+)").Groups[1].Value;
				if (ids.Count == 0 || ids[ids.Count - 1] != id)
				{
					ids.Add(id);
				}
			}
			// The A segment, every AB pattern of level 1 in library order, the B segment, every BA pattern.
			Assert.Equal("ASegment 00 02 03 04 05 BSegment 01 06", string.Join(" ", ids.ToArray()));
			string log = s.Run("send LevelManager EvaluateIfEditorORGame", "send LevelManager EvaluateIfEditorORGame");
			Assert.True(log.IndexOf("FSM on HERO: event isEditorPatternTest") < log.IndexOf("FSM on HERO: event isNotEditorPatternTest"));

			// Back in the editor, the pattern it held reopens; one laid out there, with an ID the
			// library lacks, is the one that runs: two floor pieces and a cobra, 8 wide.
			Assert.Contains("txt_CurrentID: ID: 00", s.Run("load PatternsEditor", "run 1", "show"));
			s.Run("send Editor Click_Platform0", "send Editor Click_Platform0", "send Editor Click_Cobra", "mouse 537.58 141.09", "run 1",
				"type txt_SaveAs 42", "send Editor Click_SaveAs", "send Editor Click_Test", "run 300");
			Assert.Contains("txt_PatternID: ID: 42", s.Run("show"));
			GameObject[] cobras = Array.FindAll(EngineHost.SceneObjects, go => go.name == "Cobra(Clone)" && go.active);
			Assert.True(cobras.Length > 1);
			Near(8f, cobras[1].transform.position.x - cobras[0].transform.position.x, 0.01f);
		}
	}
}
