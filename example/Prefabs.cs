/*
 * The prefabs the scripts load by name from Resources: the two singletons, the achievement
 * message, the Facebook pop-up, the segment triggers, and one blank placeholder for each pattern
 * element type of the editor (floor pieces on layer 11 with a mesh as wide as the piece).
 */
using UnityEngine;

/// <summary>
/// Builds every prefab in code and registers it with EngineHost by name. Several later steps fetch
/// a piece back through Resource and add to it, so each such step must come after the loop or call
/// that registered that piece.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Floor pieces, one-way platforms and moving platforms get this layer; Trigger does not set
	/// it.
	/// </summary>
	public const int FloorLayer = 11;

	/// <summary>
	/// Floor turns each of these into a solid block 4 wide and 1 high.
	/// </summary>
	public static readonly string[] FloorTypes =
	{
		Patterns_Editor_Control.eType_Platform0, Patterns_Editor_Control.eType_Platform15, Patterns_Editor_Control.eType_Platform_m15,
		Patterns_Editor_Control.eType_Platform_0_Sand, Patterns_Editor_Control.eType_WaterPit, Patterns_Editor_Control.eType_SpikeDownPlatform
	};

	/// <summary>
	/// Each becomes a 1 by 1 trigger box tagged Item.
	/// </summary>
	public static readonly string[] ItemTypes =
	{
		Patterns_Editor_Control.eType_StoneFragment, Patterns_Editor_Control.eType_Cobra, Patterns_Editor_Control.eType_Cocodrille,
		Patterns_Editor_Control.eType_Idol, Patterns_Editor_Control.eType_Sand, Patterns_Editor_Control.eType_SpikePlatform,
		Patterns_Editor_Control.eType_Tumbleweed, Patterns_Editor_Control.eType_Wheel, Patterns_Editor_Control.eType_Scorpion,
		Patterns_Editor_Control.eType_LongPitWoodSpikes, Patterns_Editor_Control.eType_FragilePlatform,
		Patterns_Editor_Control.eType_SpikeBall_1_Prefab, Patterns_Editor_Control.eType_SpikeBall_2_Prefab, Patterns_Editor_Control.eType_SpikeBall_3_Prefab
	};

	/// <summary>
	/// Each becomes a 3 by 0.5 block tagged Item on FloorLayer with DisableColliderByPlayerPos.
	/// Only FragilePlatformTrap sets isTrap to true.
	/// </summary>
	public static readonly string[] OneWayTypes =
	{
		Patterns_Editor_Control.eType_TablePlatform_Prefab, Patterns_Editor_Control.eType_HousePlatform_1_Prefab,
		Patterns_Editor_Control.eType_HousePlatform_2_Prefab, Patterns_Editor_Control.eType_FragilePlatformTrap
	};

	/// <summary>
	/// These use the same 3 by 0.5 block as the one-way types, but are tagged MovingPlatform and
	/// get no extra component.
	/// </summary>
	public static readonly string[] MovingTypes =
	{
		Patterns_Editor_Control.eType_MovingPlatform_Down, Patterns_Editor_Control.eType_MovingPlatform_LeftRight, Patterns_Editor_Control.eType_MovingPlatform_Up
	};

	public static void Register()
	{
		GameObject manager = new GameObject("JalleTixManager_Prefab");
		manager.AddComponent<JalleTix_Manager>();
		manager.AddComponent<JALTELIOLocalization>();
		manager.AddComponent<DontDestroyMeOnLoad>();
		EngineHost.RegisterPrefab("JalleTixManager_Prefab", manager);

		GameObject social = new GameObject("JalleTix_SocialSystem_Prefab");
		social.AddComponent<JalleTix_SocialSystem>();
		EngineHost.RegisterPrefab("JalleTix_SocialSystem_Prefab", social);

		GameObject message = new GameObject("UnlockArchivementMsn");
		message.AddComponent<MeshRenderer>();
		message.AddComponent<UnlockArchivementFX>();
		Art.Text("AchievementText", message.transform, string.Empty);
		EngineHost.RegisterPrefab("UnlockArchivementMsn", message);

		GameObject popUp = new GameObject("FacebookPopUp");
		Art.Button("BuyBtt", popUp.transform, null, string.Empty).text = "Connect";
		Art.Button("BackBtt", popUp.transform, null, string.Empty).text = "Back";
		EngineHost.RegisterPrefab("FacebookPopUp", popUp);

		// Both segment triggers are 2 wide, 20 high and untagged. They are registered at once
		// because nothing is added to them.
		EngineHost.RegisterPrefab("ASegmentTrigger", Trigger("ASegmentTrigger", 2f, 20f, "Untagged"));
		EngineHost.RegisterPrefab("BSegmentTrigger", Trigger("BSegmentTrigger", 2f, 20f, "Untagged"));

		foreach (string type in FloorTypes)
		{
			Floor(type, 4f);
		}
		// The border pieces are 1 wide instead of 4.
		Floor(Patterns_Editor_Control.eType_Platform_0_LeftBorder, 1f);
		Floor(Patterns_Editor_Control.eType_Platform_0_RightBorder, 1f);
		// The loop above has already registered the water pit as a solid floor piece; this step
		// switches its box to a trigger.
		Resource(Patterns_Editor_Control.eType_WaterPit).GetComponent<BoxCollider>().isTrigger = true;

		foreach (string type in ItemTypes)
		{
			Register(Trigger(type, 1f, 1f, "Item"));
		}
		Resource(Patterns_Editor_Control.eType_StoneFragment).AddComponent<DestroyOnSegment>().DestroyInAB = true;

		GameObject bonus = Trigger(Patterns_Editor_Control.eType_RandomBonusItem, 1f, 1f, "Item");
		BonusRandomDirectlyNoHUD random = bonus.AddComponent<BonusRandomDirectlyNoHUD>();
		random.BonusIcons = Art.Anim(Art.Obj("BonusIcons", bonus.transform), "Icons");
		// The first clip gets HeroControl.BonusItems.Count frames, cast to int.
		random.BonusIcons.clips[0].frames = (int)HeroControl.BonusItems.Count;
		Register(bonus);

		GameObject spring = Trigger(Patterns_Editor_Control.eType_Spring, 1f, 1f, "Item");
		Art.Anim(Art.Obj("SpringSprite", spring.transform), "SpringAnimation");
		Register(spring);

		foreach (string type in OneWayTypes)
		{
			GameObject platform = Art.Obj(type, null);
			platform.tag = "Item";
			platform.layer = FloorLayer;
			Art.Block(platform, 3f, 0.5f);
			platform.AddComponent<DisableColliderByPlayerPos>().isTrap = type == Patterns_Editor_Control.eType_FragilePlatformTrap;
			Register(platform);
		}
		// Only the first house platform also gets JalleTix_ColliderPlatform2D. It is added after
		// the loop has registered it.
		Resource(Patterns_Editor_Control.eType_HousePlatform_1_Prefab).AddComponent<JalleTix_ColliderPlatform2D>();

		foreach (string type in MovingTypes)
		{
			GameObject platform = Art.Obj(type, null);
			platform.tag = "MovingPlatform";
			platform.layer = FloorLayer;
			Art.Block(platform, 3f, 0.5f);
			Register(platform);
		}

		foreach (string power in new string[] { "Meteor", "Tsunami", "Thunder" })
		{
			for (int level = 1; level <= 5; level++)
			{
				// Three powers times five levels give 15 triggers, each 1 wide, 10 high and tagged
				// Trigger. For example, Meteor at level 2 gives Meteor_2_Trigger.
				Register(Trigger(power + "_" + level + "_Trigger", 1f, 10f, "Trigger"));
			}
		}
	}

	/// <summary>
	/// The cast gives null when nothing loads. Callers in Register would then throw when they call
	/// GetComponent or AddComponent on the result.
	/// </summary>
	public static GameObject Resource(string path)
	{
		return (GameObject)Resources.Load(path);
	}

	/// <summary>
	/// The key is the object's own name, whereas the singletons and segment triggers are registered
	/// under names given explicitly.
	/// </summary>
	static void Register(GameObject prefab)
	{
		EngineHost.RegisterPrefab(prefab.name, prefab);
	}

	static void Floor(string type, float width)
	{
		GameObject piece = Art.Obj(type, null);
		piece.layer = FloorLayer;
		Art.Block(piece, width, 1f);
		Register(piece);
	}

	/// <summary>
	/// The object is returned unregistered, so the caller can add components before registering it.
	/// </summary>
	static GameObject Trigger(string name, float width, float height, string tag)
	{
		GameObject go = Art.Obj(name, null);
		go.tag = tag;
		Art.Block(go, width, height);
		go.GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}
}
