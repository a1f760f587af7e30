/*
 * The small behaviours on the objects of the host's scenes; their other branches on
 * objects built the way a scene is (EngineHost.Build: fields set before Awake).
 */
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Creates a named object, parents it when a parent is given so Host.Find can reach it as
	/// "Parent/Child", and returns the added component.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Passes when actual lies within the inclusive range expected ± within.
	/// </summary>
	static void Near(float expected, float actual, float within)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}

	[Fact]
	public void ColorToTintsItselfOrItsFirstChildOrOnlyTheAlpha()
	{
		using (Session s = new Session("MainMenu"))
		{
			ColorTo child = null, alpha = null;
			// Tinted has no renderer of its own, so its colour goes to its first child. Faded
			// keeps its green and takes only the 0.5 alpha. Bare has no renderer at all and only
			// logs a warning.
			EngineHost.Build(() =>
			{
				child = Add<ColorTo>("Tinted", null);
				child.ColorToOnStart = Color.red;
				Add<MeshRenderer>("Child", child.gameObject);
				alpha = Add<ColorTo>("Faded", null);
				alpha.gameObject.AddComponent<MeshRenderer>().material.color = new Color(0f, 1f, 0f, 1f);
				alpha.ColorToOnStart = new Color(0f, 0f, 1f, 0.5f);
				alpha.OnlyAlpha = true;
				Add<ColorTo>("Bare", null);
			});
			string log = s.Run("run 1");
			Assert.Equal("RGBA(1.000, 0.900, 0.700, 1.000)", Host.Find("Background").renderer.material.color.ToString());
			Assert.Equal(Color.red.ToString(), Host.Find("Tinted/Child").renderer.material.color.ToString());
			Assert.Equal("RGBA(0.000, 1.000, 0.000, 0.500)", alpha.renderer.material.color.ToString());
			Assert.Contains("Warning: No Renderer in ColorTo", log);
		}
	}

	[Fact]
	public void RotatorTurnsEachFrameOrInRealTimeThroughTimeScaleZero()
	{
		using (Session s = new Session("MainMenu"))
		{
			// After 60 frames the scene's sun has turned until its right axis has y 0.1736.
			Transform sun = Host.Find("Sun").transform;
			s.Run("run 60");
			Near(0.1736f, sun.TransformDirection(Vector3.right).y, 0.001f);

			Rotator wheel = null;
			EngineHost.Build(() =>
			{
				wheel = Add<Rotator>("Wheel", null);
				wheel.RealTime = true;
				wheel.speed = 360f;
			});
			// With time stopped the sun stays where it was. The real-time wheel turns 360 degrees
			// a second for 15 frames (a quarter second), which is 90 degrees, so its right axis
			// points up.
			Time.timeScale = 0f;
			s.Run("run 15");
			Near(0.1736f, sun.TransformDirection(Vector3.right).y, 0.001f);
			Near(1f, wheel.transform.TransformDirection(Vector3.right).y, 0.01f);
		}
	}

	[Fact]
	public void UVMoverScrollsAndPutsItsMaterialBackAfterALevelLoad()
	{
		using (Session s = new Session("MainMenu"))
		{
			s.Run("run 60");
			GameObject clouds = Host.Find("Clouds");
			UVMover mover = clouds.GetComponent<UVMover>();
			// After 60 frames the clouds' texture offset has reached 0.05.
			Near(0.05f, clouds.renderer.material.mainTextureOffset.x, 0.001f);
			// The copy stands in for a material swapped during a level load, and OnLevelWasLoaded
			// must put back the very same mMat instance.
			clouds.renderer.material = new Material(mover.mMat);
			s.Run("send Clouds OnLevelWasLoaded");
			Assert.Same(mover.mMat, clouds.renderer.material);
		}
	}

	[Fact]
	public void DestroyOnPlatformActsOnlyWithWin()
	{
		using (Session s = new Session("MainMenu"))
		{
			Assert.Contains("no active object named TouchHint", s.Run("pos TouchHint"));
			// Off, with Win and Deactivate, deactivates itself along with its child. Hidden, with
			// Hide, stays active with its renderer off. Mac, set without Win, leaves its object
			// active.
			EngineHost.Build(() =>
			{
				DestroyOnPlatform off = Add<DestroyOnPlatform>("Off", null);
				off.Win = true;
				off.DoAction = DestroyOnPlatform.OnPlatformAction.Deactivate;
				Add<MeshRenderer>("OffChild", off.gameObject);
				DestroyOnPlatform hidden = Add<DestroyOnPlatform>("Hidden", null);
				hidden.Win = true;
				hidden.DoAction = DestroyOnPlatform.OnPlatformAction.Hide;
				hidden.gameObject.AddComponent<MeshRenderer>();
				Add<DestroyOnPlatform>("Mac", null).Mac = true;
			});
			string left = s.Run("run 1", "pos Off/OffChild", "pos Hidden", "pos Mac");
			Assert.Contains("no active object named Off/OffChild", left);
			Assert.Contains("Hidden: (0.00, 0.00, 0.00)", left);
			Assert.False(Host.Find("Hidden").renderer.enabled);
			Assert.Contains("Mac: (0.00, 0.00, 0.00)", left);
		}
	}

	[Fact]
	public void DesactivateOnAnimFinishTurnsTheStoneEffectOff()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			GameObject effect = Host.Find("HERO").GetComponent<HeroControl>().Stone_Destroy;
			effect.SetActiveRecursively(true);
			// The object stays active while the StoneDestroy clip is still playing at 20 frames
			// and is switched off once it has finished by 30.
			effect.GetComponent<tk2dAnimatedSprite>().Play("StoneDestroy");
			s.Run("run 20");
			Assert.True(effect.active);
			s.Run("run 10");
			Assert.False(effect.active);
		}
	}

	[Fact]
	public void DestroyOnSegmentRemovesStonesOnTheWayToTheTower()
	{
		using (Session s = new Session("MainMenu"))
		{
			GameObject stone = Resources.Load("StoneFragmentItem") as GameObject;
			GameObject back = (GameObject)UnityEngine.Object.Instantiate(stone);
			s.Run("run 1");
			JalleTix_Manager.Instance.GoFromAtoB = true;
			// Only an item created after GoFromAtoB is set is destroyed on its next frame. The
			// earlier one goes only when sent ReStart. The null checks rely on Unity's equality
			// treating destroyed objects as null.
			GameObject ahead = (GameObject)UnityEngine.Object.Instantiate(stone, Vector3.one, Quaternion.identity);
			s.Run("run 1");
			Assert.True(back != null && ahead == null);

			back.SendMessage("ReStart", SendMessageOptions.DontRequireReceiver);
			s.Run("run 1");
			Assert.True(back == null);
		}
	}

	[Fact]
	public void MEmoCollectsEvery250Frames()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			// Runs up to the frame whose count modulo 250 is 248, so the following three frames
			// cross a multiple of 250 and must trigger a generation-2 collection.
			s.Run("run " + (248 - Time.frameCount % 250));
			int collections = GC.CollectionCount(2);
			s.Run("run 3");
			Assert.True(GC.CollectionCount(2) > collections);
		}
	}

	[Fact]
	public void ScrollBackgroundManagerFillsUpToAGravelAndATowerAndFollowsTheSlider()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			// After the five adds, the first fill shows the first three queued backgrounds.
			string shown = s.Run("send BGProgress FillNext", "send BGProgress AddBackground_Gravel", "send BGProgress AddBackground_Desert", "send BGProgress AddBackground_Tower",
				"send BGProgress AddBackground_Desert_Gravel", "send BGProgress AddBackground_Gravel", "send BGProgress FillNext", "show");
			Assert.DoesNotContain("Error", shown);
			// Carriage returns are removed so the "\n" in the expected line matches whatever line
			// ending the host writes.
			Assert.Contains("BGList [list 0.00]: Gravel | Desert | Tower\n", shown.Replace("\r", ""));
			// The next fill goes on from the last one shown.
			Assert.Contains("BGList [list 0.00]: Tower | Desert_Gravel | Gravel\n", s.Run("send BGProgress FillNext", "show").Replace("\r", ""));

			// Setting the slider's value does not move the list position on its own. The list
			// follows only after BGProgress receives Active.
			Host.Find("BGProgress/BGSlider").GetComponent<UISlider>().Value = 0.4f;
			Assert.Contains("BGList [list 0.00]", s.Run("run 1", "show"));
			Assert.Contains("BGList [list 0.40]", s.Run("send BGProgress Active", "run 1", "show"));
		}
	}

	[Fact]
	public void PlayerMovementTestWalksRight()
	{
		using (Session s = new Session("Menu_SelectCharacter"))
		{
			Assert.Contains("CharacterPreview: (1.00, 0.00, 0.00)", s.Run("run 60", "pos CharacterPreview"));
		}
	}

	[Fact]
	public void RenderLoopInstallsTheGamesPropertiesCustomizer()
	{
		// The customizer is cleared first, so the Same check proves the scene's render loop
		// installed the game's instance.
		Gree.Unity.Properties.PropertiesCustomizer = null;
		using (Session s = new Session("SocialTest"))
		{
			Assert.Same(Gree.Unity.OFPropertiesCustomization.Instance, Gree.Unity.Properties.PropertiesCustomizer);
		}
	}

	[Fact]
	public void PlayMakerActionsPlayTheClipAndTintAsAStateWould()
	{
		using (Session s = new Session("MainGameLoop"))
		{
			s.Run("run 1");
			// In the game scene, the hero's graph has already played RunNoStone and set this tint
			// by the first frame.
			Assert.Equal("RunNoStone", Host.Find("HERO/HeroSprite").GetComponent<tk2dAnimatedSprite>().CurrentClipName);
			Assert.Equal("RGBA(1.000, 0.950, 0.900, 1.000)", Host.Find("HERO/HeroSprite").GetComponent<tk2dAnimatedSprite>().color.ToString());

			tk2dAnimatedSprite sprite = null;
			EngineHost.Build(() =>
			{
				PlayMakerFSM owner = Add<PlayMakerFSM>("Owner", null);
				sprite = Add<tk2dAnimatedSprite>("OwnerSprite", owner.gameObject);
				sprite.clips.Add(new tk2dClip { name = "Wave", frames = 6, fps = 15f });
				// The play action on Owner, which has no sprite of its own, starts Wave on its
				// child sprite. The tint action on the sprite re-applies red every frame, so the
				// white set afterwards is overwritten.
				PM_SM2_PlayAnim play = new PM_SM2_PlayAnim { gameObject = new FsmOwnerDefault(), AnimName = "Wave" };
				owner.StartState.Add(play);
				PlayMakerFSM tint = sprite.gameObject.AddComponent<PlayMakerFSM>();
				tint.StartState.Add(new PM_TK2D_SetColor { gameObject = new FsmOwnerDefault(), mColor = new FsmColor { Value = Color.red }, EveryFrame = new FsmBool { Value = true } });
				// Empty has no sprite on itself or any child, so its actions log the
				// missing-sprite message rather than an error.
				PlayMakerFSM empty = Add<PlayMakerFSM>("Empty", null);
				empty.StartState.Add(new PM_SM2_PlayAnim { gameObject = new FsmOwnerDefault(), AnimName = "Wave" });
				empty.StartState.Add(new PM_TK2D_SetColor { gameObject = new FsmOwnerDefault(), mColor = new FsmColor { Value = Color.red }, EveryFrame = new FsmBool { Value = true } });
			});
			string log = s.Run("run 1");
			Assert.Equal("Wave", sprite.CurrentClipName);
			sprite.color = Color.white;
			s.Run("run 1");
			Assert.Equal(Color.red.ToString(), sprite.color.ToString());
			Assert.Contains("TK2D animated sprite does not exist.", log);
			Assert.DoesNotContain("Error", log + s.Run("run 2"));
		}
	}
}
