/*
 * The pattern editor, driven as a level designer would. The camera sits at x 0 while
 * items are placed: screen (537.58, 141.09) is world (3, -13), (575.97, 160.29) is (5, -12),
 * (422.42, 141.09) is (-3, -13), (480, 320) is (0, -3.68) and (518, 97) is on the first floor
 * platform. The camera then follows the cursor, or the Horizontal axis at 9 units a second.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test drives the editor scene through a Session, which is disposed when its using block
/// ends, so the next test starts from a fresh scene.
/// </summary>
public class EditorTests
{
	/// <summary>
	/// Joins the Type of every element in stored order with single spaces, so one string equality
	/// checks both the kinds and the order of a saved pattern.
	/// </summary>
	static string Types(cPattern pattern)
	{
		List<string> types = new List<string>();
		foreach (cPatternElement e in pattern.PatternElements)
		{
			types.Add(e.Type);
		}
		return string.Join(" ", types);
	}

	[Fact]
	public void EditorLaysOutSavesReopensAndTestsAPattern()
	{
		using (Session s = new Session("PatternsEditor"))
		{
			Assert.Contains("txt_CurrentID: ID: 00", s.Run("run 1", "show"));
			// The cobra is placed at (3, -13), pressed again and moved to (5, -12). The stone
			// fragment is placed at (-3, -13), pressed again and removed with Delete, so the last
			// pos query finds no active object.
			string items = s.Run("send Editor Click_Cobra", "mouse 537.58 141.09", "run 1", "pos Cobra(Clone)",
				"mouse 537.58 141.09", "run 1", "mouse 575.97 160.29", "run 1", "pos Cobra(Clone)",
				"send Editor Click_StoneFragment", "mouse 422.42 141.09", "run 2", "pos StoneFragmentItem(Clone)",
				"mouse 422.42 141.09", "run 1", "key Delete", "run 2", "pos StoneFragmentItem(Clone)");
			Assert.Contains("Cobra(Clone): (3.00, -13.00, -0.15)", items);
			Assert.Contains("Cobra(Clone): (5.00, -12.00, -0.15)", items);
			Assert.Contains("StoneFragmentItem(Clone): (-3.00, -13.00, -0.15)", items);
			// Items keep z = -0.15 wherever they are placed, so that z is part of each expected
			// string.
			Assert.Contains("no active object named StoneFragmentItem(Clone)", items);

			// The eight floor clicks are laid out from x 0. The press at (518, 97) is on the first
			// floor piece, and the cursor sphere then sits at x 32.
			string floor = s.Run("send Editor Click_Platform0", "send Editor Click_Platform15", "send Editor Click_Platform_m15",
				"send Editor Click_Hole", "send Editor Click_Platform0_Sand", "send Editor Click_WaterPit",
				"send Editor Click_SpikeDownPlatform", "send Editor Click_Platform0", "mouse 518 97", "run 1", "pos CursorXSphere", "send Editor Click_Save");
			Assert.Contains("CursorXSphere: (32.00, -3.50, 0.00)", floor);
			// The saved file's TotalWidth equals the cursor's x of 32 after Save.
			Assert.Equal(32f, JalleTix_Manager.Instance.DeserializeFromXML("00").TotalWidth);

			// D takes the cursor from 32 back to 28, and the pattern saved as 05 afterwards ends
			// with SpikeDownPlatform rather than the last Platform_0.
			Assert.Contains("CursorXSphere: (28.00, -3.50, 0.00)", s.Run("key D", "run 2", "pos CursorXSphere"));
			// The pattern captures only digits and dots, so it matches only while the camera's x
			// is not negative. The first match is taken while the camera follows the cursor. The
			// second is taken after one second of full Horizontal input and 30 idle frames, and
			// the 8.9 to 9.1 range checks that it moved 9 units and then stopped.
			MatchCollection camera = Regex.Matches(s.Run("run 58", "pos Main Camera", "axis Horizontal 1", "run 60", "axis Horizontal 0", "run 30", "pos Main Camera"), @"Main Camera: \(([\d.]+)");
			float followed = float.Parse(camera[0].Groups[1].Value, CultureInfo.InvariantCulture);
			Assert.InRange(followed, 10f, 28f);
			Assert.InRange(float.Parse(camera[1].Groups[1].Value, CultureInfo.InvariantCulture), followed + 8.9f, followed + 9.1f);
			s.Run("click IncludeBA", "click IncludeLevel2", "type txt_SaveAs 05", "send Editor Click_SaveAs");
			cPattern saved = JalleTix_Manager.Instance.DeserializeFromXML("05");
			// The Hole click is stored as the pair Platform_0_RightBorder, Platform_0_LeftBorder,
			// and the cobra is stored after the first floor piece.
			Assert.Equal("Platform_0 Cobra Platform_15 Platform_m15 Platform_0_RightBorder Platform_0_LeftBorder Platform_0_Sand WaterPit SpikeDownPlatform", Types(saved));
			Assert.Equal(-13.5809f, saved.PatternElements[2].LocalPosition.y, 3);
			// Only IncludeBA and IncludeLevel2 were clicked, so AB and Level 1 are on by default
			// and Level 3 is off.
			Assert.True(saved.IncludeInABSegment && saved.IncludeInBASegment && saved.IncludeInLevel_1 && saved.IncludeInLevel_2 && !saved.IncludeInLevel_3);

			// New takes the ID after the highest numbered file, here 06 after 05.
			Assert.Contains("txt_CurrentID: ID: 06", s.Run("send Editor Click_New", "show"));
			// Opening 05 brings back its ID, its toggles, the cobra where it was moved, and the
			// cursor at the end of the floor (28).
			string reopened = s.Run("type txt_Open 05", "send Editor Click_Open", "run 1", "show", "pos Cobra(Clone)", "pos CursorXSphere");
			Assert.Contains("txt_CurrentID: ID: 05", reopened);
			Assert.Contains("IncludeBA [toggle]: Include", reopened);
			Assert.Contains("Cobra(Clone): (5.00, -12.00, -0.15)", reopened);
			Assert.Contains("CursorXSphere: (28.00, -3.50, 0.00)", reopened);

			// Test loads the game scene and records the tested ID, and reloading the editor
			// reopens that pattern.
			Assert.Contains("level MainGameLoop", s.Run("send Editor Click_Test", "run 2", "show"));
			Assert.Equal("05", JalleTix_Manager.Instance.lastIDForEditorTest);
			Assert.Contains("txt_CurrentID: ID: 05", s.Run("load PatternsEditor", "run 1", "show"));
		}
	}

	[Fact]
	public void GodPowerLevelOutOfRangePlacesNothingAndUnnumberedFilesKeepTheIDs()
	{
		using (Session s = new Session("PatternsEditor"))
		{
			// A thunder level of 7 lets the click at (480, 320) place nothing, so only the floor
			// piece is saved.
			s.Run("run 1", "type txt_ThunderLevel 7", "send Editor Click_Thunder", "mouse 480 320", "run 1", "send Editor Click_Platform0");
			s.Run("type txt_SaveAs Draft", "send Editor Click_SaveAs");
			Assert.Equal("Platform_0", Types(JalleTix_Manager.Instance.DeserializeFromXML("Draft")));

			// Level 2 places Thunder_2_Trigger at that press's height of -3.68, ahead of the floor
			// piece in the saved list. SaveAs reuses the Draft name still in the text field.
			string placed = s.Run("type txt_ThunderLevel 2", "send Editor Click_Thunder", "mouse 480 320", "run 1", "pos Thunder_2_Trigger(Clone)", "send Editor Click_SaveAs");
			Assert.Contains(", -3.68, -0.15)", placed);
			Assert.Equal("Thunder_2_Trigger Platform_0", Types(JalleTix_Manager.Instance.DeserializeFromXML("Draft")));
			// The ID stays 00 because Draft is not numbered.
			Assert.Contains("txt_CurrentID: ID: 00", s.Run("send Editor Click_New", "show"));

			// A new or opened pattern goes on from its own floor: the level and the hole of the last
			// one do not carry over.
			s.Run("send Editor Click_Platform15", "send Editor Click_Hole", "send Editor Click_New", "send Editor Click_Platform0", "send Editor Click_Save");
			cPattern fresh = JalleTix_Manager.Instance.DeserializeFromXML("00");
			Assert.Equal("Platform_0", Types(fresh));
			// The single Platform_0 starts at y -15.3699 even though the earlier pattern had been
			// raised by Platform15.
			Assert.Equal(-15.3699f, fresh.PatternElements[0].LocalPosition.y, 3);
			s.Run("send Editor Click_Platform15", "type txt_Open Draft", "send Editor Click_Open", "send Editor Click_Platform0", "send Editor Click_Save");
			// Index 2 is the floor piece added after the Draft's thunder trigger and platform, and
			// its mLevelY is 0 despite the Platform15 clicked before opening.
			Assert.Equal(0, JalleTix_Manager.Instance.DeserializeFromXML("Draft").PatternElements[2].mLevelY);
		}
	}
}
