/*
 * The game scene MainGameLoop, built in code: the hero (controller, movement, control, its FSM
 * with the variables the scripts read, sprites, stones, effects and its 9 bonus powers), the
 * level builder, the backgrounds, the HUD with its score screen and signs, the pause menu, the
 * music and a tutorial tip. Scripts are added in the order their Start calls need: the level
 * builder, then the HUD, then the hero.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Builds the running game's scene from code and registers it as MainGameLoop. The builder creates
/// the objects first, then adds the scripts, then fills their fields, and hands HUD wiring, the
/// pause menu, the tutorial tip and the progress strip to the helpers at the end. The hero, level
/// manager, HUD and camera reach each other only through the fields set here, so a helper that
/// reads an object, as TutorialTip reads Camera.main, has to run after that object exists.
/// </summary>
public static class GameScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("MainGameLoop", MainGameLoop);
	}

	static void MainGameLoop()
	{
		// Art.MainCamera tags it MainCamera, which is how Camera.main finds it later in
		// TutorialTip; its x of 2 matches the spawn point's.
		Camera camera = Art.MainCamera(new Vector3(2f, -12f, -10f));
		camera.gameObject.AddComponent<MEmo>();
		Transform cam = camera.transform;

		// Objects first; scripts below, in Start order.
		// At the origin, so that its children sit on it; HeroMovement.Awake moves it to the spawn point.
		GameObject hero = Art.Obj("HERO", null);
		hero.AddComponent<CharacterController>();
		hero.AddComponent<AudioSource>();
		PlayMakerFSM fsm = hero.AddComponent<PlayMakerFSM>();
		// These five names are what the hero scripts and Host's fsm command look up; for example
		// "fsm HERO CurrentStones 2" sets the FsmInt here to 2, while a misspelt name makes Host
		// report that HERO has no such variable.
		fsm.FsmVariables.Variables.AddRange(new NamedVariable[] { Art.Int("CurrentStones"), Art.Int("CurrentStoneFragments"), Art.Float("CurrentScore"), Art.GameObjectVar("ColliderRandomBonus"), Art.GameObjectVar("ColliderSpring") });
		// Reset runs before the fields are set so the action's other fields keep their defaults;
		// the owner target and the clip name are then filled and the action joins the FSM's start
		// state.
		PM_SM2_PlayAnim runClip = new PM_SM2_PlayAnim();
		runClip.Reset();
		runClip.gameObject = new FsmOwnerDefault();
		// RunNoStone is one of the clips given to the hero sprite below, where its "~" suffix
		// makes it loop.
		runClip.AnimName = "RunNoStone";
		fsm.StartState.Add(runClip);

		GameObject heroSprite = Art.Obj("HeroSprite", hero.transform);
		// The four run and jump clips end in "~" and so loop; the two double-jump clips have no
		// suffix and play once.
		tk2dAnimatedSprite heroAnim = Art.Anim(heroSprite, "RunNoStone~", "RunStone~", "JumpNoStone~", "JumpStone~", "DoubleJumpStone", "DoubleJumpNoStone");
		PlayMakerFSM tint = heroSprite.AddComponent<PlayMakerFSM>();
		tint.FsmName = "Tint";
		PM_TK2D_SetColor setColor = new PM_TK2D_SetColor();
		setColor.Reset();
		setColor.gameObject = new FsmOwnerDefault();
		setColor.mColor = new FsmColor { Value = new Color(1f, 0.95f, 0.9f, 1f) };
		// A new FsmBool holds false, so the colour is applied when the start state runs rather
		// than every frame.
		setColor.EveryFrame = new FsmBool();
		tint.StartState.Add(setColor);
		tk2dAnimatedSprite doubleJumpFX = Art.Anim(Art.Obj("DoubleJumpFX", hero.transform), "DoubleJumpFX");
		// Hidden by turning off its renderer; the object itself stays active, unlike the
		// stone-break object below.
		doubleJumpFX.renderer.enabled = false;
		GameObject stoneDestroy = Art.Obj("Stone_Destroy", hero.transform);
		Art.Anim(stoneDestroy, "StoneDestroy");
		stoneDestroy.AddComponent<DesactivateOnAnimFinish>();
		// Deactivated after DesactivateOnAnimFinish is added, so the object starts inactive with
		// its script already attached.
		stoneDestroy.SetActiveRecursively(false);
		// A root object rather than a hero child, so moving the hero onto it does not carry it
		// along.
		GameObject spawn = Art.Obj("SpawnPoint", null, new Vector3(2f, -13f, 0f));
		GameObject shadow = Art.Obj("HeroShadow", hero.transform);
		shadow.AddComponent<MeshRenderer>();

		GameObject hudRoot = Art.Obj("HUD", null);
		GameObject level = Art.Obj("LevelManager", null);
		GameObject dunes = Art.Obj("Dunes", null, new Vector3(0f, -10f, 5f));
		GameObject dune = Art.Obj("Dune", null);
		Art.Sprite(dune, DuneNames());
		GameObject gravelBG = Art.Obj("GravelPitBG", null, new Vector3(0f, -8f, 4f));
		GameObject towerBG = Art.Obj("TowerBG", null, new Vector3(0f, -8f, 4f));
		GameObject music = Art.Obj("GameMusic", null);
		// A 120-second clip set to loop.
		Art.Sound(music, 120f).loop = true;

		// Scripts, in Start order.
		LevelPatternsManager_Control levels = level.AddComponent<LevelPatternsManager_Control>();
		HUD_Control hud = hudRoot.AddComponent<HUD_Control>();
		HeroMovement movement = hero.AddComponent<HeroMovement>();
		HeroControl control = hero.AddComponent<HeroControl>();
		Camera_Control follow = camera.gameObject.AddComponent<Camera_Control>();
		DunesBackgroundMan dunesMan = dunes.AddComponent<DunesBackgroundMan>();
		JALTELIOAudioPlayOnAwake gameMusic = music.AddComponent<JALTELIOAudioPlayOnAwake>();

		follow.target = hero.transform;
		follow.Smoothness = 3f;

		movement.mSprite = heroAnim;
		movement.mDoubleJumpFX_Sprite = doubleJumpFX;
		// The hero scripts reach the rest of the scene through these fields: movement gets the
		// HeroControl on the same object, and HeroControl below gets the camera script, the HUD
		// and the FSM.
		movement.mControl = control;
		movement.spawnPoint = spawn.transform;
		movement.snd_Jump = Art.Sound(Art.Obj("snd_Jump", hero.transform), 0.3f);
		// Two extra jump clips, kept apart from the clip of the snd_Jump source above.
		movement.snds_Jumps = new AudioClip[] { Art.Clip("Jump1", 0.3f), Art.Clip("Jump2", 0.3f) };
		movement.snd_Run = Art.Sound(Art.Obj("snd_Run", hero.transform), 0.5f);
		movement.snd_Land = Art.Sound(Art.Obj("snd_Land", hero.transform), 0.2f);
		movement.snd_DoubleJump = Art.Sound(Art.Obj("snd_DoubleJump", hero.transform), 0.3f);
		movement.sndSpring = Art.Clip("Spring", 0.3f);

		// Stones 1 to 3 are empty hero children; Stone_Destroy reuses the inactive object built
		// earlier instead of a new one.
		control.Stone_1 = Art.Obj("Stone_1", hero.transform);
		control.Stone_2 = Art.Obj("Stone_2", hero.transform);
		control.Stone_3 = Art.Obj("Stone_3", hero.transform);
		control.Stone_Destroy = stoneDestroy;
		control.HeroShadow = shadow.transform;
		control.mFSM = fsm;
		control.MaxOffset = -0.1f;
		control.Acelerations = new List<float>();
		// Forty entries, each 0.5, so whichever index HeroControl reads, the value is the same.
		for (int i = 0; i < 40; i++)
		{
			control.Acelerations.Add(0.5f);
		}
		// The chained assignment stores one AudioClip in all four drop fields, so they share a
		// single clip object; the next two lines do the same for the stone and hit sounds.
		control.sndDropMax = control.sndDrop = control.sndDrop_Level = control.sndDropMax_Level = Art.Clip("Drop", 0.3f);
		control.sndGetStone = control.SndGetStone = control.sndHitNoStonesLeft = Art.Clip("Stone", 0.3f);
		control.SndHit = control.SndDie = Art.Clip("Hit", 0.3f);
		control.CamControl = follow;
		control.HeroAnimSprite = heroAnim;
		// Each of the three stone effects carries the same one-shot clips: GiveStone, GetStone and
		// DropStone.
		control.StoneFX_1 = Art.Anim(Art.Obj("StoneFX_1", hero.transform), "GiveStone", "GetStone", "DropStone");
		control.StoneFX_2 = Art.Anim(Art.Obj("StoneFX_2", hero.transform), "GiveStone", "GetStone", "DropStone");
		control.StoneFX_3 = Art.Anim(Art.Obj("StoneFX_3", hero.transform), "GiveStone", "GetStone", "DropStone");
		control.BonusCollectFX = Art.Anim(Art.Obj("BonusCollectFX", hero.transform), "GetBonus", "GetStoneFragment");
		control.mHUD = hud;
		// Each power is its own hero child carrying a BonusPower script, built by the helper
		// below.
		control.bp_LongJump = BonusPower(hero, "bp_LongJump");
		control.bp_Invulnerability = BonusPower(hero, "bp_Invulnerability");
		control.bp_StoneMax = BonusPower(hero, "bp_StoneMax");
		control.bp_StoneFragment = BonusPower(hero, "bp_StoneFragment");
		control.bp_BulletTime = BonusPower(hero, "bp_BulletTime");
		control.bp_Quicker = BonusPower(hero, "bp_Quicker");
		control.bp_LunarGravity = BonusPower(hero, "bp_LunarGravity");
		control.bp_MultiplierBonus = BonusPower(hero, "bp_MultiplierBonus");
		control.bp_ScoreBonus = BonusPower(hero, "bp_ScoreBonus");

		// The Dune object with its 18 sprite names becomes the dunes manager's asset, and the
		// dunes object also gets a scroller with an x factor of 0.5.
		dunesMan.Dune = EngineHost.MakeAsset(dune);
		JalleTix_BKScroller near = dunes.AddComponent<JalleTix_BKScroller>();
		near.MoveObj = true;
		near.XMovementFactor = 0.5f;
		GameObject sky = Art.Obj("Sky", null, new Vector3(0f, -5f, 10f));
		sky.AddComponent<MeshRenderer>();
		// The sky's x factor is 0.01 against the dunes' 0.5, and its z of 10 lies behind the dunes
		// at 5 and the backgrounds at 4.
		sky.AddComponent<JalleTix_BKScroller>().XMovementFactor = 0.01f;

		// Unlike the level manager's other fields, its pattern ID text is parented under the HUD
		// object.
		levels.CurrentIDPattern = Art.Text("txt_PatternID", hudRoot.transform, string.Empty);
		levels.Player = hero;
		levels.mDunesBackgroundMan = dunesMan;
		levels.mHeroControl = control;
		levels.GravelBG = gravelBG;
		levels.TowerBG = towerBG;
		// Both backgrounds get a MeshRenderer and a BackgroundSync tied to the camera transform;
		// only the tower one then has isASegment turned off.
		levels.bGravelBG = Background(gravelBG, cam);
		levels.bTowerBG = Background(towerBG, cam);
		levels.bTowerBG.isASegment = false;
		levels.GravelPitMan = Art.Obj("GravelPitMan", null).transform;
		levels.TowerMan = Art.Obj("TowerMan", null).transform;

		// Called only once hud, levels, hero, control and movement exist and movement's snd_Run
		// and snd_Jump are set, since Hud copies those two sources.
		Hud(hud, levels, hero, control, movement);
		hud.TowerBG = towerBG;
		hud.GravelPitBG = gravelBG;

		gameMusic.isSndFX = false;
		gameMusic.PlayStartOneTime = true;
		// These three come last: Pause needs the camera script and the music, TutorialTip finds
		// the camera through Camera.main, and Progress needs the HeroMovement.
		Pause(cam, follow, gameMusic);
		TutorialTip(hud);
		Progress(movement);
	}

	static string[] DuneNames()
	{
		// Eighteen names, Dune0 to Dune17; the loop index becomes the name's suffix.
		string[] names = new string[18];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = "Dune" + i;
		}
		return names;
	}

	static BonusPower BonusPower(GameObject hero, string name)
	{
		// A named hero child, so Host's find can reach it by a path such as HERO/bp_Quicker.
		return Art.Obj(name, hero.transform).AddComponent<BonusPower>();
	}

	static BackgroundSync Background(GameObject go, Transform cam)
	{
		// Adds a MeshRenderer to the background, then a BackgroundSync whose cam field is the
		// transform passed in.
		go.AddComponent<MeshRenderer>();
		BackgroundSync sync = go.AddComponent<BackgroundSync>();
		sync.cam = cam;
		return sync;
	}

	static void Hud(HUD_Control hud, LevelPatternsManager_Control levels, GameObject hero, HeroControl control, HeroMovement movement)
	{
		// Every HUD text, sprite and the score pop-up hang under this object, so Host paths such
		// as HUD/ScoreText reach them.
		Transform root = hud.transform;
		hud.LevMan = levels;
		hud.Player = hero;
		hud.pHeroControl = control;
		// The HUD holds references to the same two sources that movement holds, not new ones.
		hud.snd_Run = movement.snd_Run;
		hud.snd_Jump = movement.snd_Jump;
		hud.ScoreText = Art.Text("ScoreText", root, string.Empty);
		hud.ScoreMultiplier = Art.Text("ScoreMultiplier", root, string.Empty);
		hud.LevelAndSpeed = Art.Text("LevelAndSpeed", root, string.Empty);
		hud.txt_TowerPassedCounter = Art.Text("txt_TowerPassedCounter", root, "0");
		hud.sp_TowerLapFX = Art.Anim(Art.Obj("TowerLapFX", root), "TowerLap");
		// All three fragment sprites share the four frame names Fragments0 to Fragments3.
		hud.Sprite_StoneFragment_1 = Art.Sprite(Art.Obj("StoneFragment_1", root), "Fragments0", "Fragments1", "Fragments2", "Fragments3");
		hud.Sprite_StoneFragment_2 = Art.Sprite(Art.Obj("StoneFragment_2", root), "Fragments0", "Fragments1", "Fragments2", "Fragments3");
		hud.Sprite_StoneFragment_3 = Art.Sprite(Art.Obj("StoneFragment_3", root), "Fragments0", "Fragments1", "Fragments2", "Fragments3");

		GameObject popUp = Art.Obj("ScorePopUp", root);
		hud.ScorePopUp = popUp;
		hud.ScoreScreen_Score = Art.Text("ScoreScreen_Score", popUp.transform, string.Empty);
		hud.ScoreScreen_Time = Art.Text("ScoreScreen_Time", popUp.transform, string.Empty);
		hud.NewRecord = Art.Text("NewRecord", popUp.transform, "New record!");
		// Hidden through its renderer, which Host's show prints as "(hidden)" once the pop-up is
		// active.
		hud.NewRecord.renderer.enabled = false;
		hud.txtField = Art.Obj("NameField", popUp.transform);
		// NameField carries both a SpriteText and a UITextField; Host's type and show commands
		// check the field first, so they write and print the UITextField.
		hud.txt_NameRegistered = hud.txtField.AddComponent<SpriteText>();
		hud.txtField_NameRegistered = hud.txtField.AddComponent<UITextField>();
		// Each button calls the named method on the HUD script; of these, only the buy and share
		// buttons are also stored on the HUD.
		Art.Button("RegisterBtt", popUp.transform, hud, "Score_RegisterName_Click");
		Art.Button("PlayAgainBtt", popUp.transform, hud, "Score_PlayAgain_Click");
		Art.Button("MainMenuBtt", popUp.transform, hud, "Score_MainMenu_Click");
		hud.ScorePopUpBuyBonusModeBtt = Art.Button("BuyBonusBtt", popUp.transform, hud, "Score_BuyBonusMode_Click").gameObject;
		hud.ShareOnFacebook_Button = Art.Button("ShareFBBtt", popUp.transform, hud, "Score_ShareOnFacebook_Click").gameObject;
		// Deactivated after all its children exist, so the pop-up and its buttons start inactive
		// and Host's find skips them while they stay so.
		popUp.SetActiveRecursively(false);

		hud.ScoreAddedTextFX = EngineHost.MakeAsset(Art.Text("ScoreAddedFX", null, string.Empty).gameObject);
		// The score screen's buy pop-up is built with no target script, so its Buy and Back
		// buttons have nothing to call, whereas the main menu builds its own with the menu as
		// target.
		hud.BuyPopUp_Prefab = EngineHost.MakeAsset(MenuScenes.BuyPopUp(null));

		GameObject scoreSign = Art.Obj("ScoreSign", null);
		ScoreSigncontrol score = scoreSign.AddComponent<ScoreSigncontrol>();
		score.mText = Art.Text("SignScore", scoreSign.transform, string.Empty);
		score.mTextName = Art.Text("SignName", scoreSign.transform, string.Empty);
		hud.ScoreSign_Prefab = EngineHost.MakeAsset(scoreSign);

		GameObject messageSign = Art.Obj("MessageSign", null);
		ScoreSigncontrol message = messageSign.AddComponent<ScoreSigncontrol>();
		message.mText = Art.Text("SignText", messageSign.transform, string.Empty);
		message.SpriteTextLbl1 = Art.Text("TapLabel1", messageSign.transform, string.Empty);
		message.SpriteTextLbl2 = Art.Text("TapLabel2", messageSign.transform, string.Empty);
		// The tap labels are held both as texts and as their renderers, and those renderers start
		// disabled.
		message.TapLabel1 = message.SpriteTextLbl1.renderer;
		message.TapLabel2 = message.SpriteTextLbl2.renderer;
		message.TapLabel1.enabled = false;
		message.TapLabel2.enabled = false;
		// Six tutorial picture names; Tuto_Jump is also the text ID the tutorial tip uses below.
		Art.Sprite(Art.Obj("SignPicture", messageSign.transform), "Tuto_GravelPit", "Tuto_Jump", "Tuto_Obstacles", "Tuto_DoubleJump", "Tuto_Stones", "Tuto_Tower");
		hud.MessageSign_Prefab = EngineHost.MakeAsset(messageSign);
	}

	static void Pause(Transform cam, Camera_Control follow, JALTELIOAudioPlayOnAwake gameMusic)
	{
		// The fader and the buttons root are camera children, so they move with the camera; the
		// buttons root starts 100 units above it.
		GameObject fader = Art.Obj("PauseFader", cam);
		fader.AddComponent<MeshRenderer>();
		Transform buttonsRoot = Art.Obj("ButtonsRoot", cam, Vector3.up * 100f).transform;
		MenuPauseControl menu = Art.Obj("PauseMenu", null).AddComponent<MenuPauseControl>();
		// Resume and Exit call methods on the pause menu script itself.
		menu.Buttons = new List<UIButton> { Art.Button("ResumeBtt", buttonsRoot, menu, "Resume_Button"), Art.Button("ExitBtt", buttonsRoot, menu, "Exit_Button") };
		menu.ButtonsRoot = buttonsRoot;
		menu.mC = follow;
		menu.MusicBG = gameMusic;
		// The launcher is given the same buttons root and music as the menu, so both scripts act
		// on one set of objects.
		MenuPauseLauncher launcher = Art.Obj("PauseLauncher", null).AddComponent<MenuPauseLauncher>();
		launcher.Fader = fader;
		launcher.ButtonsRoot = buttonsRoot;
		launcher.MusicBG = gameMusic;
	}

	static void TutorialTip(HUD_Control hud)
	{
		// Camera.main resolves to the camera made at the start of MainGameLoop through its
		// MainCamera tag, so this helper must not run before that camera exists.
		GameObject tip = Art.Obj("TutoTip", Camera.main.transform);
		tip.AddComponent<MeshRenderer>();
		TutoTip_Control control = tip.AddComponent<TutoTip_Control>();
		control.InitialDelay = 5f;
		control.ShowTapAnim = true;
		GameObject tapAnim = Art.Obj("TutoTapAnim", null);
		tapAnim.AddComponent<MeshRenderer>();
		// The tap animation is a separate root object turned into an asset, not a child of the
		// tip.
		control.TutoTapAnim_Prefab = EngineHost.MakeAsset(tapAnim);
		control.LocalizedTextID = "Tuto_Jump";
		control.mST = Art.Text("TutoTipText", tip.transform, string.Empty);
		// On completion the tip calls Tuto_Show_TutoBegin on the HUD script.
		control.ScriptToInvokeOnComplete = hud;
		control.MethodToInvokeOnComplete = "Tuto_Show_TutoBegin";
	}

	/// <summary>The progress strip of backgrounds, which the scene's graphs fill.</summary>
	static void Progress(HeroMovement movement)
	{
		// The list and the slider are children of BGProgress.
		ScrollBackground_Manager progress = Art.Obj("BGProgress", null).AddComponent<ScrollBackground_Manager>();
		progress.ScrollList = Art.List("BGList", progress.transform);
		progress.BAR = Art.Obj("BGSlider", progress.transform).AddComponent<UISlider>();
		progress.PlayerMov = movement;
		// Only Gravel and Tower carry their own tags, BG_Gravel and BG_Tower; the other eight
		// pieces stay Untagged.
		progress.Gravel = BackgroundPiece("Gravel", "BG_Gravel");
		progress.Gravel_Desert = BackgroundPiece("Gravel_Desert", "Untagged");
		progress.Desert = BackgroundPiece("Desert", "Untagged");
		progress.Desert_Outskirt = BackgroundPiece("Desert_Outskirt", "Untagged");
		progress.Outskirt = BackgroundPiece("Outskirt", "Untagged");
		progress.Outskirt_Tower = BackgroundPiece("Outskirt_Tower", "Untagged");
		progress.Tower = BackgroundPiece("Tower", "BG_Tower");
		progress.Tower_Outskirt = BackgroundPiece("Tower_Outskirt", "Untagged");
		progress.Outskirt_Desert = BackgroundPiece("Outskirt_Desert", "Untagged");
		progress.Desert_Gravel = BackgroundPiece("Desert_Gravel", "Untagged");
	}

	static GameObject BackgroundPiece(string name, string tag)
	{
		// Each piece is a text object showing its own name; it is tagged before it is passed to
		// EngineHost.MakeAsset.
		SpriteText piece = Art.Text(name, null, name);
		piece.gameObject.tag = tag;
		return EngineHost.MakeAsset(piece.gameObject);
	}
}
