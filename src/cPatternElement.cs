/*
 * Describes one element of a pattern. The constructor gives sentinel defaults: NoSet strings,
 * mLevelY -1, and layer 0 at the origin.
 */
using UnityEngine;

public class cPatternElement  {
	
	public cPatternElement ()
	{
		IDElement="NoSet";
		Layer=0;
		LocalPosition=Vector2.zero;
		Type="NoSet";
		mLevelY=-1;
	}
	
	public string    IDElement {  get; set; }
	public int    Layer {  get; set; }
	public Vector2    LocalPosition {  get; set; }
	public string    Type {  get; set; }
	public int    mLevelY {  get; set; }
}
