/*
 * The menu scenes, built in code with the objects and inspector values their scripts read: the
 * start screen, main menu, options, credits, trophies, more games, the mode, character and level
 * select menus, the shop, the loading screen and the social test screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each menu scene from code and registers it by scene name. Most builders start from
/// MenuBasics, which adds the camera, the menu music and the UI manager; Escena0, Tienda,
/// LoadingPRE and SocialTest place only a camera. Buttons are wired by a target script and a method
/// name that Art.Control stores, and the menu scripts that keep button lists are given the buttons
/// as they are made. BuyPopUp is public because GameScene also builds the score screen's pop-up
/// from it.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		// These names must match the names the scenes load; Escena0's fader, for one, names
		// MainMenu as its next level.
		EngineHost.RegisterScene("Escena0", Escena0);
		EngineHost.RegisterScene("MainMenu", MainMenu);
		EngineHost.RegisterScene("Options", Options);
		EngineHost.RegisterScene("Credits", Credits);
		EngineHost.RegisterScene("TrophiesMenu", TrophiesMenu);
		EngineHost.RegisterScene("MoreGames", MoreGames);
		EngineHost.RegisterScene("Menu_SelectGameMode", SelectGameMode);
		EngineHost.RegisterScene("Menu_SelectCharacter", SelectCharacter);
		EngineHost.RegisterScene("Menu_Select_Level", SelectLevel);
		EngineHost.RegisterScene("Tienda", Tienda);
		EngineHost.RegisterScene("LoadingPRE", LoadingPRE);
		EngineHost.RegisterScene("SocialTest", SocialTest);
	}

	/// <summary>What every menu has: the camera, the menu music and EZGUI's manager.</summary>
	static Camera MenuBasics()
	{
		Camera camera = Art.MainCamera(new Vector3(0f, 0f, -10f));
		GameObject music = Art.Obj("MusicMenus", null);
		Art.Sound(music, 120f).loop = true;
		// MusicPlayer is added by its type name given as a string.
		music.AddComponent("MusicPlayer");
		GameObject ui = Art.Obj("UIManager", null);
		ui.AddComponent<UIManager>();
		ui.AddComponent<JALTELIOSetUIManagerAudio>();
		return camera;
	}

	static void Escena0()
	{
		Art.MainCamera(new Vector3(0f, 0f, -10f));
		GameObject splash = Art.Obj("Splash", null);
		splash.AddComponent<MeshRenderer>();
		// Fades in and out over one second each, then names MainMenu as the next level.
		SpriteTk2DFader fader = splash.AddComponent<SpriteTk2DFader>();
		fader.timeFadeIn = 1f;
		fader.timeFadeOut = 1f;
		fader.nextLevel = "MainMenu";
		StartMenuControl start = Art.Obj("StartMenu", null).AddComponent<StartMenuControl>();
		start.StartButton = Art.Button("StartBtt", null, start, "GoStart");
	}

	static void MainMenu()
	{
		// The camera returned by MenuBasics also gets the main menu's camera script.
		MenuBasics().gameObject.AddComponent<MainMenuCameraControl>();
		ScriptMainMenu menu = Art.Obj("MainMenu", null).AddComponent<ScriptMainMenu>();

		GameObject item = Art.Obj("ScoreItem", null);
		ScoreItemRefs refs = item.AddComponent<ScoreItemRefs>();
		refs.NumName = Art.Text("NumName", item.transform, string.Empty);
		refs.Score = Art.Text("Score", item.transform, string.Empty);
		refs.Strip = Art.Obj("Strip", item.transform).AddComponent<MeshRenderer>();
		// The score row becomes an asset only after its two texts and its strip are attached to
		// it.
		menu.ScoreItem = EngineHost.MakeAsset(item);

		menu.mList = Art.List("ScoreList", null);
		menu.txt_BestScore = Art.Text("txt_BestScore", null, string.Empty);
		// The toggle's states are ActiveF then UnactiveF, and it calls BttFChange on the menu.
		menu.tBttF = Art.Toggle("FacebookBtt", null, menu, "BttFChange", "ActiveF", "UnactiveF");
		// Built with the menu as its target, so its Buy and Back buttons call the menu's methods,
		// then deactivated at once.
		menu.BuyPopUp = BuyPopUp(menu);
		menu.BuyPopUp.SetActiveRecursively(false);

		Art.Button("PlayBtt", null, menu, "ButtonPlay_click");
		Art.Button("PlayBonusBtt", null, menu, "ButtonPlayBonus_click");
		Art.Button("OptionsBtt", null, menu, "ButtonOptions_click");
		Art.Button("TrophiesBtt", null, menu, "ButtonTropy_click");
		Art.Button("MoreGamesBtt", null, menu, "ButtonMoreGames_click");
		Art.Button("GameCenterBtt", null, menu, "ButtonGameCenter_click");
		Art.Button("OpenFeintBtt", null, menu, "ButtonOpenFeint_click");
		Art.Button("ChannelBtt", null, menu, "ButtonBulkyChannel_click");

		MainMenuControl control = Art.Obj("MainMenuControl", null).AddComponent<MainMenuControl>();
		control.LastScore = Art.Text("txt_LastScore", null, string.Empty);
		control.Buttons = new List<UIButton>();
		// GameObject.Find needs these buttons to exist already, so they are made above; only five
		// of the eight are collected, in this order.
		foreach (string name in new string[] { "PlayBtt", "PlayBonusBtt", "OptionsBtt", "TrophiesBtt", "MoreGamesBtt" })
		{
			control.Buttons.Add(GameObject.Find(name).GetComponent<UIButton>());
		}

		JALTELIOAudioPlayOnAwake ambience = Art.Obj("MenuAmbience", null).AddComponent<JALTELIOAudioPlayOnAwake>();
		// The ambience has a 2-second clip and checkPlaying set; the welcome sound below has a
		// 1-second clip and its player's default settings.
		Art.Sound(ambience.gameObject, 2f);
		ambience.isSndFX = false;
		ambience.PlayStartOneTime = true;
		ambience.checkPlaying = true;
		Art.Sound(Art.Obj("MenuWelcome", null), 1f).gameObject.AddComponent<JALTELIOAudioPlayOnAwake>();

		GameObject background = Art.Obj("Background", null);
		background.AddComponent<MeshRenderer>();
		background.AddComponent<ColorTo>().ColorToOnStart = new Color(1f, 0.9f, 0.7f, 1f);
		GameObject clouds = Art.Obj("Clouds", null);
		UVMover mover = clouds.AddComponent<UVMover>();
		clouds.AddComponent<MeshRenderer>();
		// The material is read after the MeshRenderer is added, since clouds.renderer is that
		// renderer.
		mover.mMat = clouds.renderer.material;
		mover.Speed = new Vector2(0.05f, 0f);
		Rotator sun = Art.Obj("Sun", null).AddComponent<Rotator>();
		sun.rot = new Vector3(0f, 0f, 1f);
		sun.speed = 10f;
		Art.Obj("TouchHint", null).AddComponent<DestroyOnPlatform>().Win = true;
	}

	/// <summary>The buy pop-up of the main menu and of the score screen.</summary>
	public static GameObject BuyPopUp(MonoBehaviour script)
	{
		// A root object holding two labelled buttons; the caller decides whether to keep it,
		// deactivate it or turn it into an asset.
		GameObject popUp = Art.Obj("BuyPopUp", null);
		Art.Button("Buy_BuyBtt", popUp.transform, script, "Buy_Buy_Click").text = "Buy";
		Art.Button("Buy_BackBtt", popUp.transform, script, "Buy_Back_Click").text = "Back";
		return popUp;
	}

	static void Options()
	{
		MenuBasics();
		ScriptOptions options = Art.Obj("Options", null).AddComponent<ScriptOptions>();
		options.txtbtt_GC = Art.Text("txtbtt_GC", null, string.Empty);
		options.txtbtt_OF = Art.Text("txtbtt_OF", null, string.Empty);
		options.MusicTButton = Art.Toggle("MusicBtt", null, options, "ButtonMusicOn_click", "Activated", "Unactivated");
		options.SndFXTbutton = Art.Toggle("SndFXBtt", null, options, "ButtonSFXOn_click", "Activated", "Unactivated");
		Art.Button("GameCenterBtt", null, options, "ButtonGameCenterOn_click");
		Art.Button("OpenFeintBtt", null, options, "ButtonOpenFeintOn_click");
		Art.Button("CreditsBtt", null, options, "ButtonCredits_click");
		Art.Button("BackBtt", null, options, "ButtonBack_click");

		Menu_Options_Control control = Art.Obj("OptionsControl", null).AddComponent<Menu_Options_Control>();
		control.Buttons = new List<UIButton>();
		// The three option rows have no target method, only an over sound from a 0.2-second clip
		// on their own object.
		foreach (string name in new string[] { "MusicVolume", "SndVolume", "Language" })
		{
			UIButton button = Art.Button(name, null, null, string.Empty);
			button.soundOnOver = Art.Sound(button.gameObject, 0.2f);
			control.Buttons.Add(button);
		}
		control.ArrowButtons = new List<UIButton>();
		string[] arrows = { "MusicVolume_ARROW_1", "MV_Back", "MusicVolume_ARROW_2", "MV_Next", "SndVolume_ARROW_1", "SV_Back", "SndVolume_ARROW_2", "SV_Next", "Language_ARROW_1", "L_Back", "Language_ARROW_2", "L_Next" };
		// The array holds name and method pairs, hence the step of 2: i = 0 makes
		// MusicVolume_ARROW_1 calling MV_Back, i = 2 makes MusicVolume_ARROW_2 calling MV_Next,
		// and so on for six buttons.
		for (int i = 0; i < arrows.Length; i += 2)
		{
			control.ArrowButtons.Add(Art.Button(arrows[i], null, control, arrows[i + 1]));
		}
	}

	static void Credits()
	{
		MenuBasics();
		TextSetCredits credits = Art.Obj("CreditsRoll", null).AddComponent<TextSetCredits>();
		credits.l = Art.List("CreditsList", null);
		// The credits text is a child of the credits list.
		credits.sp = Art.Text("CreditsText", credits.l.transform, string.Empty);
		credits.mFontColorCategory = new Color(1f, 0.8f, 0f, 1f);
		credits.FontColorName = Color.white;
		credits.speed = 0.05f;
		ScriptCredits script = Art.Obj("Credits", null).AddComponent<ScriptCredits>();
		Art.Button("BackBtt", null, script, "ButtonBack_click");
	}

	static void TrophiesMenu()
	{
		MenuBasics();
		ScriptTrophies trophies = Art.Obj("Trophies", null).AddComponent<ScriptTrophies>();
		trophies.Trophy_NO = EngineHost.MakeAsset(Art.Text("Trophy_NO", null, string.Empty).gameObject);
		SpriteText yes = Art.Text("Trophy_YES", null, string.Empty);
		// Only the YES template is tinted; Host's show marks with a star any list item whose text
		// is not white.
		yes.color = new Color(1f, 0.8f, 0f, 1f);
		trophies.Trophy_YES = EngineHost.MakeAsset(yes.gameObject);
		trophies.mList = Art.List("TrophyList", null);
		trophies.txt_GamesPlayed = Art.Text("txt_GamesPlayed", null, string.Empty);
		trophies.txt_SecondsPlayed = Art.Text("txt_SecondsPlayed", null, string.Empty);
		trophies.txt_SecondsPlayedBonus = Art.Text("txt_SecondsPlayedBonus", null, string.Empty);
		trophies.txt_BestScore = Art.Text("txt_BestScore", null, string.Empty);
		trophies.txt_TotalTrophies = Art.Text("txt_TotalTrophies", null, string.Empty);
		Art.Button("BackBtt", null, trophies, "ButtonBack_click");
	}

	static void MoreGames()
	{
		MenuBasics();
		ScriptMoreGames more = Art.Obj("MoreGames", null).AddComponent<ScriptMoreGames>();
		Art.Button("Game1Btt", null, more, "Babel");
		Art.Button("Game2Btt", null, more, "LastK");
		Art.Button("Game3Btt", null, more, "Hog");
		Art.Button("Game4Btt", null, more, "CaCas");
		Art.Button("BackBtt", null, more, "Back");
	}

	static void SelectGameMode()
	{
		MenuBasics();
		Art.Obj("Menus_Persistent", null).AddComponent<DontDestroyMeOnLoad>();
		MenuSelectGameModeControl modes = Art.Obj("ModeMenu", null).AddComponent<MenuSelectGameModeControl>();
		modes.Buttons = new List<UIButton>();
		// Pairs of button name and method, stepped by 2, giving four buttons: the two modes, then
		// back and forward.
		string[] buttons = { "Mode1Btt", "Mode1_Button", "Mode2Btt", "Mode2_Button", "ModeBackBtn", "ButtonsLineDown", "ModeForwardBtn", "ButtonsLineUp" };
		for (int i = 0; i < buttons.Length; i += 2)
		{
			UIButton button = Art.Button(buttons[i], null, modes, buttons[i + 1]);
			button.soundOnOver = Art.Sound(button.gameObject, 0.2f);
			modes.Buttons.Add(button);
		}
	}

	static void SelectCharacter()
	{
		MenuBasics();
		MenuSelectCharacterControl characters = Art.Obj("CharacterMenu", null).AddComponent<MenuSelectCharacterControl>();
		characters.Buttons = new List<UIButton3D>();
		for (int i = 1; i <= 3; i++)
		{
			// i from 1 to 3 gives Character1Btt to Character3Btt calling SelectCharacter_1 to
			// SelectCharacter_3; the back and forward buttons below are left out of the list.
			UIButton3D button = Art.Control<UIButton3D>("Character" + i + "Btt", null, characters, "SelectCharacter_" + i);
			button.soundOnOver = Art.Sound(button.gameObject, 0.2f);
			characters.Buttons.Add(button);
		}
		Art.Control<UIButton3D>("CharacterBackBtn", null, characters, "ButtonsLineLeft");
		Art.Control<UIButton3D>("CharacterForwardBtn", null, characters, "ButtonsLineRight");
		Art.Obj("CharacterPreview", null).AddComponent<PlayerMovementTest>().vel = 1f;
	}

	static void SelectLevel()
	{
		MenuBasics();
		MenuSelectLevelControl levels = Art.Obj("LevelMenu", null).AddComponent<MenuSelectLevelControl>();
		levels.Buttons = new List<UIButton3D>();
		for (int i = 1; i <= 3; i++)
		{
			// Level buttons have no target script or method; only the back and forward buttons
			// call the menu.
			UIButton3D button = Art.Control<UIButton3D>("Level" + i + "Btt", null, null, string.Empty);
			button.soundOnOver = Art.Sound(button.gameObject, 0.2f);
			levels.Buttons.Add(button);
		}
		Art.Control<UIButton3D>("LevelBackBtn", null, levels, "ButtonsLineLeft");
		Art.Control<UIButton3D>("LevelForwardBtn", null, levels, "ButtonsLineRight");
	}

	static void Tienda()
	{
		Art.MainCamera(new Vector3(0f, 0f, -10f));
		Tienda shop = Art.Obj("Shop", null).AddComponent<Tienda>();
		Art.Button("BuyBtt", null, shop, "Comprar");
	}

	static void LoadingPRE()
	{
		Art.MainCamera(new Vector3(0f, 0f, -10f));
		Art.Obj("Loading", null).AddComponent<LoadingScreen>();
		Rotator wheel = Art.Obj("LoadingWheel", null).AddComponent<Rotator>();
		wheel.RealTime = true;
		wheel.speed = 360f;
	}

	static void SocialTest()
	{
		Art.MainCamera(new Vector3(0f, 0f, -10f));
		Art.Obj("SocialTest", null).AddComponent<Test>();
		Art.Obj("RenderLoop", null).AddComponent<RenderLoop>();
	}
}
