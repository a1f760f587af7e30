/*
 * Holds one pattern definition: an ID, a total width, flags for which levels, segments and modes
 * may use it, and a list of cPatternElement items. The constructor marks the pattern unset with ID
 * NoSet and TotalWidth -1. It clears the level and AB/BA flags, while IncludeInClassic and
 * IncludeInBonus keep the bool default false.
 */
using UnityEngine;
using System.Collections.Generic;

public class cPattern  {
	
	public cPattern ()
	{
		IncludeInABSegment=false;
		IncludeInBASegment=false;
		IncludeInLevel_1=false;
		IncludeInLevel_2=false;
		IncludeInLevel_3=false;
		IncludeInLevel_4=false;
		IncludeInLevel_5=false;
		IncludeInLevel_6=false;
		IncludeInLevel_7=false;
		IncludeInLevel_8=false;
		IncludeInLevel_9=false;
		IncludeInLevel_10=false;
		PatternElements=new List<cPatternElement>();
		ID="NoSet";
		TotalWidth=-1f;
	}
	
	public string    ID {  get; set; }
	public float    TotalWidth {  get; set; }
	
	public bool IncludeInLevel_1 { get; set;}
	public bool IncludeInLevel_2 { get; set;}
	public bool IncludeInLevel_3 { get; set;}
	public bool IncludeInLevel_4 { get; set;}
	public bool IncludeInLevel_5 { get; set;}
	public bool IncludeInLevel_6 { get; set;}
	public bool IncludeInLevel_7 { get; set;}
	public bool IncludeInLevel_8 { get; set;}
	public bool IncludeInLevel_9 { get; set;}
	public bool IncludeInLevel_10 { get; set;}
	
	public bool IncludeInABSegment { get; set;}
	public bool IncludeInBASegment { get; set;}
	public bool IncludeInClassic { get; set;}
	public bool IncludeInBonus { get; set;}
	
	/// <summary>
	/// Starts as an empty list, so it is not null after construction.
	/// </summary>
	public List<cPatternElement> PatternElements {get; set;}
}
