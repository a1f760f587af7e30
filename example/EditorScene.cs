/*
 * The pattern editor scene PatternsEditor, built in code: the editor camera that follows the
 * cursor, the cursor, the editor with a placeholder prefab for every element type, its text
 * fields and its include toggles (states "State 1" and "Include").
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the pattern editor scene when it is run by name: Register links the name PatternsEditor
/// to the builder, and the builder creates a camera and a cursor object, then wires one
/// Patterns_Editor_Control to them. Each of the editor's prefab fields is filled through
/// Prefabs.Resource with the matching element-type constant, so the builder depends on
/// Prefabs.Register having run first, as Host.Start arranges. The text fields and toggles are root
/// objects with no parent, and every toggle comes from one helper that fixes its two state names.
/// </summary>
public static class EditorScene
{
	public static void Register()
	{
		// Only links the name to the builder; passing PatternsEditor as a method group does not
		// run it, so nothing is created here.
		EngineHost.RegisterScene("PatternsEditor", PatternsEditor);
	}

	static void PatternsEditor()
	{
		// A starting position only, 28.88 units in front of z 0 and 3.68 below the origin; the
		// camera's EditorcameraControl is given the cursor next.
		Camera camera = Art.MainCamera(new Vector3(0f, -3.68f, -28.88f));
		GameObject cursor = Art.Obj("CursorXSphere", null);
		cursor.AddComponent<MeshRenderer>();
		// The same cursor transform is handed to the camera control here and to the editor below,
		// so both scripts refer to one object.
		camera.gameObject.AddComponent<EditorcameraControl>().CursorSphere = cursor.transform;

		Patterns_Editor_Control editor = Art.Obj("Editor", null).AddComponent<Patterns_Editor_Control>();
		editor.CursorXSphere = cursor.transform;
		// PatternRoot is the one prefab built here rather than taken from Prefabs: an empty root
		// object passed through EngineHost.MakeAsset.
		editor.PatternRoot_Prefab = EngineHost.MakeAsset(Art.Obj("PatternRoot", null));
		// Each prefab field is paired by hand with the editor's own type constant for that
		// element, so adding or renaming an element type means keeping the field, the constant and
		// this line in step.
		editor.StoneFragment_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_StoneFragment);
		editor.RandomBonusItem_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_RandomBonusItem);
		editor.Cobra_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Cobra);
		editor.Cocodrille_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Cocodrille);
		editor.Idol_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Idol);
		editor.Sand_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Sand);
		editor.SpikePlatform_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_SpikePlatform);
		editor.SpikeDownPlatform_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_SpikeDownPlatform);
		editor.Spring_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Spring);
		editor.Tumbleweed_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tumbleweed);
		editor.WaterPit_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_WaterPit);
		editor.Wheel_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Wheel);
		editor.Scorpion_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Scorpion);
		editor.Platform_0_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform0);
		editor.Platform_15_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform15);
		editor.Platform_m15_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform_m15);
		editor.Platform_0_Sand_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform_0_Sand);
		editor.Platform_0_LeftBorder_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform_0_LeftBorder);
		editor.Platform_0_RightBorder_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Platform_0_RightBorder);
		editor.Meteor_1_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Meteor_1);
		editor.Meteor_2_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Meteor_2);
		editor.Meteor_3_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Meteor_3);
		editor.Meteor_4_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Meteor_4);
		editor.Meteor_5_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Meteor_5);
		editor.Tsunami_1_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tsunami_1);
		editor.Tsunami_2_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tsunami_2);
		editor.Tsunami_3_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tsunami_3);
		editor.Tsunami_4_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tsunami_4);
		editor.Tsunami_5_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Tsunami_5);
		editor.Thunder_1_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Thunder_1);
		editor.Thunder_2_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Thunder_2);
		editor.Thunder_3_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Thunder_3);
		editor.Thunder_4_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Thunder_4);
		editor.Thunder_5_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_Thunder_5);
		editor.LongPitWoodSpikes_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_LongPitWoodSpikes);
		editor.MovingPlatform_Down_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_MovingPlatform_Down);
		editor.MovingPlatform_LeftRight_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_MovingPlatform_LeftRight);
		editor.MovingPlatform_Up_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_MovingPlatform_Up);
		editor.FragilePlatform_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_FragilePlatform);
		editor.FragilePlatformTrap_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_FragilePlatformTrap);
		editor.TablePlatform_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_TablePlatform_Prefab);
		editor.HousePlatform_1_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_HousePlatform_1_Prefab);
		editor.HousePlatform_2_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_HousePlatform_2_Prefab);
		editor.SpikeBall_1_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_SpikeBall_1_Prefab);
		editor.SpikeBall_2_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_SpikeBall_2_Prefab);
		editor.SpikeBall_3_Prefab = Prefabs.Resource(Patterns_Editor_Control.eType_SpikeBall_3_Prefab);

		// Open, Save As and the current ID start empty, while the thunder, meteor and tsunami
		// levels start at "1" and the test level at "0"; each is a bare SpriteText with no parent.
		editor.spText_Open = Art.Text("txt_Open", null, string.Empty);
		editor.spText_SaveAs = Art.Text("txt_SaveAs", null, string.Empty);
		editor.spTextCurrentID = Art.Text("txt_CurrentID", null, string.Empty);
		editor.spText_ThunderLevel = Art.Text("txt_ThunderLevel", null, "1");
		editor.spText_MeteorLevel = Art.Text("txt_MeteorLevel", null, "1");
		editor.spText_TsunamiLevel = Art.Text("txt_TsunamiLevel", null, "1");
		editor.spText_TestLevel = Art.Text("txt_TestLevel", null, "0");
		editor.IncludeAB = Include("IncludeAB");
		editor.IncludeBA = Include("IncludeBA");
		editor.IncludeClassic = Include("IncludeClassic");
		editor.IncludeBonus = Include("IncludeBonus");
		// The list is created empty before filling; the loop runs i from 1 to 10, giving
		// IncludeLevel1 to IncludeLevel10, so index 0 holds the toggle for level 1.
		editor.IncludeLevelsGUI = new List<UIStateToggleBtn>();
		for (int i = 1; i <= 10; i++)
		{
			editor.IncludeLevelsGUI.Add(Include("IncludeLevel" + i));
		}
	}

	/// <summary>
	/// No parent, no target script and an empty method name; the state order puts "State 1" at
	/// index 0 and "Include" at index 1.
	/// </summary>
	static UIStateToggleBtn Include(string name)
	{
		return Art.Toggle(name, null, null, string.Empty, "State 1", "Include");
	}
}
