/*
 * Builds one long credits text when the object starts, then scrolls a list without stopping and
 * loops back to the top. Start appends each localized credit line to the text of sp. Headings get
 * the category color as a prefix and names get the name color, with blank padding before and after
 * the entries. Update then moves the scroll position of l by speed times frame time each frame,
 * and sets it back to zero once it passes the end.
 */
using UnityEngine;

public class TextSetCredits : MonoBehaviour {

	public UIScrollList l;
	public Color mFontColorCategory;
	/// <summary>
	/// Holds the text form of mFontColorCategory with a leading newline. It is filled in Start and
	/// prefixed to every heading line.
	/// </summary>
	private string FontColorCategory;
	public Color FontColorName;
	public SpriteText sp;
	/// <summary>
	/// Sets how much of the scroll range is covered per second. Update wraps ScrollPosition once it
	/// passes 1, so a speed of 0.05 takes 20 seconds per pass.
	/// </summary>
	public float speed = 1;
	
	// Use this for initialization
	void Start () {
	
		// Adding a Color to a string calls Color.ToString, so the color's text is what gets
		// stored. The leading newline adds an empty line before each heading, because the previous
		// entry already ends with a newline.
		FontColorCategory="\n" + mFontColorCategory;
		
		// Nine empty lines lead the text, so the first entry starts that far down when the scroll
		// position is 0.
		sp.Text += "\n\n\n\n\n\n\n\n\n";
		// Entries are appended in a fixed order, one per line. Headings use FontColorCategory and
		// names use FontColorName.
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_1_0_0") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_1_0_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_1_0_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_1_1_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_1_1_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_1_1_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_2_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_2_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_3_0_0") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_3_0_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_3_0_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_3_1_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_3_1_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_3_1_2") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_3_1_3") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_4_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_4_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_5_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_5_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_5_1_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_5_1_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_5_2_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_5_2_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_5_2_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_6_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_6_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_7_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_7_0_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_7_1_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_7_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_8_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_8_0_1") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_9_0_0") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_9_0_1") +"\n";
		sp.Text += FontColorName + JalleTix_Manager.Instance.Localization.GetText("Credits_9_0_2") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_10_0_0") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_11_0_0") +"\n";
		sp.Text += FontColorCategory + JalleTix_Manager.Instance.Localization.GetText("Credits_12_0_0") +"\n";
		// Nine empty lines close the text, so the last entries have room to move up before the
		// position wraps.
		sp.Text += "\n\n\n\n\n\n\n\n\n";
		
	}
	
	// Update is called once per frame
	void Update () {
		
		 l.ScrollPosition += speed * Time.deltaTime;
        // Any overshoot past 1 is dropped. For example, a position of 1.02 becomes exactly 0, and
        // the text starts again from the top.
        if (l.ScrollPosition > 1f) l.ScrollPosition = 0f;	
	}
}
