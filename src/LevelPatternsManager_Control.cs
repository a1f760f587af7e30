/*
 * Builds the run as an ordered list of patterns at startup, then places their elements in the
 * world piece by piece as the player nears the end of what is already built. Start loads pattern
 * definitions into per-level lists, pre-creates a pool of platforms, and composes either a random
 * ten-level game or a test sequence. Two x cursors advance by each pattern's TotalWidth in the
 * same order: virtualCursorX while the list is composed and CursorXPosition as patterns are
 * placed, so the A/B segment positions recorded early match where those segments later appear.
 * Update watches the player's x to trigger the next pattern and to move the gravel-pit and tower
 * backgrounds ahead of each segment.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

// Used for  basic tests of patterns routines or to spawn any inside level gameobject (platform), etc.. 
public class LevelPatternsManager_Control : MonoBehaviour {
	/// <summary>
	/// Ordered sequence for the whole run; InstantiateNextPattern walks it front to back and never
	/// removes entries.
	/// </summary>
	private List<cPattern> PatternsForThisGame;
	
	/// <summary>
	/// Index of the last pattern handed to InstantiatePattern; Start sets it to -1 so the first
	/// call places entry 0.
	/// </summary>
	public int currentInstantiatedPatternsForThisGame;
	
	/// <summary>
	/// World x where the current pattern's elements begin; it grows by a pattern's TotalWidth only
	/// once that pattern's coroutine has placed every element.
	/// </summary>
	private float CursorXPosition;
	
	public SpriteText CurrentIDPattern;
	
	public GameObject Player;
	
	private Transform tPlayer;

	/// <summary>
	/// Player FSM whose FsmName is "FSM", found in Start; EvaluateIfEditorORGame sends its events
	/// here.
	/// </summary>
	private PlayMakerFSM mFSM;
	
	public DunesBackgroundMan mDunesBackgroundMan;
	
	public HeroControl mHeroControl;
	
	/// <summary>
	/// Pool of inactive, reusable elements, matched by GameObject name in RequestGameObject.
	/// </summary>
	private List<GameObject> AvailableElements;

	// Buffer managment
	private float lastPatternPos; // is the end of last instantiated pattern. Used to know when to instantiate the next one
	
	// XML Deserialized & using JalleTix_Manager
	private List<cPattern> AllPatternsAtLibrary; // Used for manage to create a random sets of patterns for each level (800mts)
	
	private List<List<cPattern>> ByLevelPatternForAB; // each of the 10 elements holds ONLY the normal patterns, not especial like a,b,p,t segments
	
	/// <summary>
	/// Same ten per-level layout as ByLevelPatternForAB, filled from patterns flagged
	/// IncludeInBASegment.
	/// </summary>
	private List<List<cPattern>> ByLevelPatternForBA;
	
	private List<List<cPattern>> ByLevel_GPThunder_Pattern; // Per level, patterns that include a thunder gpower
	
	private List<List<cPattern>> ByLevel_GPTsunami_Pattern; // Per level, patterns that include a tsunami gpower
	
	private List<List<cPattern>> ByLevel_GPMeteor_Pattern; // Per level, patterns that include a Meteor gpower
	
	public GameObject TowerBG;
	
    public GameObject GravelBG;
	
    public BackgroundSync bTowerBG;
	
	public BackgroundSync bGravelBG;
	
	/// <summary>
	/// Every A and B segment position in the order added, handed to the dunes background once
	/// CreateGameLevels finishes.
	/// </summary>
	public List<float> Dest_Positions;
	
	/// <summary>
	/// Each entry is virtualCursorX plus 55.1 at the moment an A segment was added; Update consumes
	/// them in order.
	/// </summary>
	public List<float> ASegmentsPositions;
	
    public List<float> BSegmentsPositions;
	
    // This is for sync the gravel & king's tower background for each level, setting at positions where al A/B segments are...
	private float virtualCursorX; 
	
    /// <summary>
    /// Index of the next A segment position Update will place the gravel background at.
    /// </summary>
    private int currentASegmentPosInst = 0;
	
    private int currentBSegmentPosInst = 0;
	
    /// <summary>
    /// True between placing the gravel background for the current A segment and advancing to the
    /// next one.
    /// </summary>
    private bool ASegmentSetted = false;
	
    private bool BSegmentSetted = false;
	
	/// <summary>
	/// Stays false until CreateGameLevels completes, so Update does no background swapping in the
	/// editor test paths.
	/// </summary>
	private bool ABSegmentsHasSetup = false;
	
	public float RealOffsetGravelPit = 80f;
	
	public Transform GravelPitMan;
	
	public Transform TowerMan;

	/// <summary>
	/// Patterns already picked for the level being composed; cleared at the start of each level, so
	/// repeats are avoided within a level only.
	/// </summary>
	private List<cPattern> UsedPatternsInThisLevel;
	
	#region Debug Integration
	
	/// <summary>
	/// Everything DestroyCreatedElements removes: the three debug objects, the pre-built pool and
	/// every element instantiated on demand.
	/// </summary>
	private List<GameObject> ToDelete;

	public GameObject ToDeleteOne;

	public GameObject ToDeleteTwo;
	
	public GameObject ToDeleteThree;
	
	#endregion

	#region Basic routines
					
	void Start () {
		
		// Created before SetupBuffer, which appends every pooled platform to it.
		ToDelete = new List<GameObject>();
		
		ToDelete.Add(ToDeleteOne);
		ToDelete.Add(ToDeleteTwo);
		ToDelete.Add(ToDeleteThree);

		
		ASegmentSetted = false;
		
		BSegmentSetted = false;
				
		currentASegmentPosInst = 0;
		
		currentBSegmentPosInst = 0;
				
		tPlayer = Player.transform;
		
		currentInstantiatedPatternsForThisGame = -1;
		
		ASegmentsPositions = new List<float>();
		
		BSegmentsPositions = new List<float>();
		
		AvailableElements = new List<GameObject>();
		
		PatternsForThisGame = new List<cPattern>();
		
		AllPatternsAtLibrary = new List<cPattern>();
		
		Dest_Positions = new List<float>();
		
		ByLevelPatternForAB = new List<List<cPattern>>();
		
		ByLevelPatternForBA = new List<List<cPattern>>();

		ByLevel_GPThunder_Pattern = new List<List<cPattern>>();

		ByLevel_GPTsunami_Pattern = new List<List<cPattern>>();

		ByLevel_GPMeteor_Pattern = new List<List<cPattern>>();
		
		UsedPatternsInThisLevel = new List<cPattern>();

		ABSegmentsHasSetup = false;
		
		// Ten buckets per list, index 0 to 9 for IncludeInLevel_1 to IncludeInLevel_10; the
		// loaders index them directly, so they must exist before loading.
		for(int k = 0; k < 10; k++)
		{
			ByLevelPatternForAB.Add(new List<cPattern>());
			
			ByLevelPatternForBA.Add(new List<cPattern>());
			
			ByLevel_GPThunder_Pattern.Add(new List<cPattern>());
			
			ByLevel_GPTsunami_Pattern.Add(new List<cPattern>());
			
			ByLevel_GPMeteor_Pattern.Add(new List<cPattern>());
		}
		
		if( JalleTix_Manager.Instance.isTestFromEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor )
		{
			ReadAllLibraryFromResources();
		}
		else
		{
			ReadAllLibraryFromResources();
		}
		
		// Runs after the library is read, since it only scans AllPatternsAtLibrary; SetupBuffer
		// then needs ToDelete, created above.
		GenerateGPListsByLevel();
		
		SetupBuffer();
		
		// If several FSMs carry that name the last one found wins; if none does, mFSM stays null.
		foreach(PlayMakerFSM mPFSM in Player.GetComponents<PlayMakerFSM>())
		{
			if( mPFSM.FsmName == "FSM")
			{
				mFSM = mPFSM;
			}
		}
		
		// when is setted from tester or from the editor > ByLevel/ByLevelPatternForAB // ByLevelPatternForBA too!
		if(JalleTix_Manager.Instance.isTestFromEditor)
		{
			if(JalleTix_Manager.Instance.isTestFromEditorByLevel)
			{	
				// Test by level: the index goes straight into the 0-based per-level lists.
				CreateGameLevelForTest(JalleTix_Manager.Instance.isTestFromEditorByLevel_levelToTest);
				mHeroControl.SetCurrentLevel( JalleTix_Manager.Instance.isTestFromEditorByLevel_levelToTest );
			}
			else
			{
				// Single-pattern test: the pattern with the last edited ID is repeated between
				// segments.
				CreateLevelTest(JalleTix_Manager.Instance.lastIDForEditorTest);
			}
			JalleTix_Manager.Instance.loadSceneImmediatlyFromTested = true;
		}
		else
		{
			// Normal game: random composition of all ten levels.
			CreateGameLevels();
		}
		
		JalleTix_Manager.Instance.showGPowersIcon = false;
	}
	
	/// <summary>
	/// Files each power pattern under its levels by the first element whose Type contains Thunder,
	/// Tsunami or Meteor, checked in that order; the break stops at that element, so a pattern with
	/// both a meteor and a thunder element goes only into the list of whichever element comes
	/// first. Patterns with no such element are not filed anywhere.
	/// </summary>
	private void GenerateGPListsByLevel()
	{
		foreach(cPattern tP in AllPatternsAtLibrary)
		{
			foreach(cPatternElement tPE in tP.PatternElements)
			{
				if(tPE.Type.Contains("Thunder"))
				{					
					if(tP.IncludeInLevel_1){ ByLevel_GPThunder_Pattern[0].Add(tP); }
					if(tP.IncludeInLevel_2){ ByLevel_GPThunder_Pattern[1].Add(tP); }
					if(tP.IncludeInLevel_3){ ByLevel_GPThunder_Pattern[2].Add(tP); }
					if(tP.IncludeInLevel_4){ ByLevel_GPThunder_Pattern[3].Add(tP); }
					if(tP.IncludeInLevel_5){ ByLevel_GPThunder_Pattern[4].Add(tP); }
					if(tP.IncludeInLevel_6){ ByLevel_GPThunder_Pattern[5].Add(tP); }
					if(tP.IncludeInLevel_7){ ByLevel_GPThunder_Pattern[6].Add(tP); }
					if(tP.IncludeInLevel_8){ ByLevel_GPThunder_Pattern[7].Add(tP); }
					if(tP.IncludeInLevel_9){ ByLevel_GPThunder_Pattern[8].Add(tP); }
					if(tP.IncludeInLevel_10){ ByLevel_GPThunder_Pattern[9].Add(tP); }
					break;
				}
				else if(tPE.Type.Contains("Tsunami"))
				{
					if(tP.IncludeInLevel_1){ ByLevel_GPTsunami_Pattern[0].Add(tP); }
					if(tP.IncludeInLevel_2){ ByLevel_GPTsunami_Pattern[1].Add(tP); }
					if(tP.IncludeInLevel_3){ ByLevel_GPTsunami_Pattern[2].Add(tP); }
					if(tP.IncludeInLevel_4){ ByLevel_GPTsunami_Pattern[3].Add(tP); }
					if(tP.IncludeInLevel_5){ ByLevel_GPTsunami_Pattern[4].Add(tP); }
					if(tP.IncludeInLevel_6){ ByLevel_GPTsunami_Pattern[5].Add(tP); }
					if(tP.IncludeInLevel_7){ ByLevel_GPTsunami_Pattern[6].Add(tP); }
					if(tP.IncludeInLevel_8){ ByLevel_GPTsunami_Pattern[7].Add(tP); }
					if(tP.IncludeInLevel_9){ ByLevel_GPTsunami_Pattern[8].Add(tP); }
					if(tP.IncludeInLevel_10){ ByLevel_GPTsunami_Pattern[9].Add(tP); }
					break;
				}					
				else if(tPE.Type.Contains("Meteor"))
				{
					if(tP.IncludeInLevel_1){ ByLevel_GPMeteor_Pattern[0].Add(tP); }
					if(tP.IncludeInLevel_2){ ByLevel_GPMeteor_Pattern[1].Add(tP); }
					if(tP.IncludeInLevel_3){ ByLevel_GPMeteor_Pattern[2].Add(tP); }
					if(tP.IncludeInLevel_4){ ByLevel_GPMeteor_Pattern[3].Add(tP); }
					if(tP.IncludeInLevel_5){ ByLevel_GPMeteor_Pattern[4].Add(tP); }
					if(tP.IncludeInLevel_6){ ByLevel_GPMeteor_Pattern[5].Add(tP); }
					if(tP.IncludeInLevel_7){ ByLevel_GPMeteor_Pattern[6].Add(tP); }
					if(tP.IncludeInLevel_8){ ByLevel_GPMeteor_Pattern[7].Add(tP); }
					if(tP.IncludeInLevel_9){ ByLevel_GPMeteor_Pattern[8].Add(tP); }
					if(tP.IncludeInLevel_10){ ByLevel_GPMeteor_Pattern[9].Add(tP); }
					break;
				}
			}
		}
	}
	
	void Update() {
		// Refills the track when the built part ends less than 25 units ahead of the player; with
		// lastPatternPos 300 the next pattern is requested once the player passes x 275.
		if((lastPatternPos - tPlayer.position.x) < 25f) {
			InstantiateNextPattern();
		}
		
		// A/B Segments - Swap Background Gravel Pit & King's Tower per segment
		if(ABSegmentsHasSetup)
		{
			// Places the gravel background once the next A segment is under 600 units ahead; the
			// stored position already includes 55.1, so with virtualCursorX 120 at that segment
			// the list holds 175.1 and the background centre goes to 230.2.
			if( currentASegmentPosInst < ASegmentsPositions.Count && ( ASegmentsPositions[currentASegmentPosInst] - tPlayer.position.x) < 600f && !ASegmentSetted )
			{
				bGravelBG.SetPositionOfCenter( ASegmentsPositions[currentASegmentPosInst] + 55.1f);
				ASegmentSetted = true;
			}
			
			// Same rule for the tower background and the next B segment.
			if( currentBSegmentPosInst < BSegmentsPositions.Count && ( BSegmentsPositions[currentBSegmentPosInst] - tPlayer.position.x) < 600f && !BSegmentSetted )
			{
				Debug.LogWarning("vavava: " +  BSegmentsPositions[currentBSegmentPosInst]);
				bTowerBG.SetPositionOfCenter( BSegmentsPositions[currentBSegmentPosInst] + 55.1f);
				BSegmentSetted = true;
			}

			// this is usefull when player proceeds without rush (properly done), and in Gravel Pit
			// this ensures it begins for the ground next segment.
			if( currentASegmentPosInst < ASegmentsPositions.Count && (tPlayer.position.x - ASegmentsPositions[currentASegmentPosInst]) < 300f && ASegmentSetted)
			{
				// Moves to the next A segment once placed; the test holds whenever the player is
				// less than 300 units past the segment, including any point before it, so the
				// index advances on the same frame the background is placed.
				currentASegmentPosInst++;
				ASegmentSetted = false;
			}
			
			if( currentBSegmentPosInst < BSegmentsPositions.Count && (tPlayer.position.x - BSegmentsPositions[currentBSegmentPosInst]) < 300f && BSegmentSetted )
			{
				// Same advance for B segments.
				currentBSegmentPosInst++;
				BSegmentSetted = false;
			}
		}
		
		// Debug key P flips whether god power icons are shown.
		if( Input.GetKeyDown(KeyCode.P) )
		{
			JalleTix_Manager.Instance.showGPowersIcon = !JalleTix_Manager.Instance.showGPowersIcon;
			
			Debug.Log("nopuede: " + JalleTix_Manager.Instance.showGPowersIcon);
		}
	}
	#endregion
	
	#region for level testing
	// For level testing
	private void CreateLevelTest(string pID)
	{
		// Loads through DeserializeFromXML rather than the resources loader; the same cPattern
		// object is added every time, so all copies share one instance.
		cPattern tP = JalleTix_Manager.Instance.DeserializeFromXML(pID);
		// Ten rounds of A segment, six copies, B segment, four copies: 120 list entries, with
		// segment positions recorded but background swapping left off.
		for(int i = 0; i < 10; i++)
		{
			AddPatternForThisGame("ASegments");
			
			for(int k = 0; k < 6; k++)
			{
				AddPatternForThisGameByPT( tP );
			}
			AddPatternForThisGame("BSegments");
			
			for(int j = 0; j < 4; j++)
			{
				AddPatternForThisGameByPT( tP );
			}
		}
	}
	#endregion
	
	#region Patterns managment
	private void InstantiateNextPattern() {
		// When the list is used up nothing advances and a warning is logged; Update keeps calling
		// every frame while the player stays within 25 units of the end.
		if( currentInstantiatedPatternsForThisGame < PatternsForThisGame.Count - 1 ) 
		{
			currentInstantiatedPatternsForThisGame++;
			
			// Taken from CursorXPosition as it stands; once the previous pattern's coroutine has
			// finished that is this pattern's start, so start 400 plus width 110 gives 510.
			lastPatternPos = PatternsForThisGame[currentInstantiatedPatternsForThisGame].TotalWidth + CursorXPosition;
			
			// Runs as a coroutine, so elements appear over several frames.
			StartCoroutine( InstantiatePattern( PatternsForThisGame[currentInstantiatedPatternsForThisGame] ) );
		}
		else
		{
			Debug.LogWarning("Trying to instantiate next pattern but there is no more patterns added.");
		}
	}
	
	/// <summary>
	/// Only the names ASegments and BSegments record a position; the pattern is loaded from
	/// resources by that name and the virtual cursor moves by its width.
	/// </summary>
	private void AddPatternForThisGame(string pID)
	{
		if( pID == "ASegments")
		{
			// The 55.1 is added here and again in Update when the background is placed.
			ASegmentsPositions.Add(virtualCursorX + 55.1f);
			Dest_Positions.Add(virtualCursorX + 55.1f);
		}
		if( pID == "BSegments")
		{
			BSegmentsPositions.Add(virtualCursorX + 55.1f);
			Dest_Positions.Add(virtualCursorX + 55.1f);
		}
		cPattern tP = JalleTix_Manager.Instance.DeserializeFromXMLFromResources(pID);
		PatternsForThisGame.Add( tP );
		virtualCursorX += tP.TotalWidth;
	}
	
	// Used for add a pattern ptr instead of by XML attaining speed!
	private void AddPatternForThisGameByPT(cPattern mPt)
	{
		// Adds the same object reference, so repeats in the list share one cPattern.
		PatternsForThisGame.Add(mPt);
		
		virtualCursorX += mPt.TotalWidth;
	}
	
	/// <summary>
	/// Places one pattern's elements relative to CursorXPosition, one element per frame.
	/// </summary>
	private IEnumerator InstantiatePattern( cPattern cp ) {
		if(cp.ID == "ASegment")
		{
			// Trigger sits at the pattern's horizontal centre: start 400 with width 110 puts it at
			// x 455, and the gravel-pit transform at x 460, z 1, y -7.5.
			Instantiate(Resources.Load("ASegmentTrigger"), Vector3.right * ( CursorXPosition + (cp.TotalWidth * 0.5f) ), Quaternion.identity);
		
			GravelPitMan.position = Vector3.forward * 1 + Vector3.up * -7.5f + Vector3.right * (CursorXPosition + (cp.TotalWidth * 0.5f) + 5);			
		}

		if(cp.ID == "BSegment")
		{
			// Same placement for the tower trigger and transform, at y -8.
			Instantiate(Resources.Load("BSegmentTrigger"), Vector3.right * ( CursorXPosition + (cp.TotalWidth * 0.5f) ), Quaternion.identity);
		
			TowerMan.position = Vector3.forward * 1 + Vector3.up * -8 + Vector3.right * (CursorXPosition + (cp.TotalWidth * 0.5f) + 5);			
		}
		
		CurrentIDPattern.Text = "ID: " + cp.ID;
		

		foreach ( cPatternElement cpte in cp.PatternElements ) {
			string prefabName = cpte.Type;
			
			// The element is placed at its pattern-local position first, then shifted by the
			// cursor below.
			Transform go = RequestGameObject( 
					prefabName, 
					new Vector3(cpte.LocalPosition.x, cpte.LocalPosition.y, 0) 
				);
			
			if(  cpte.Type == Patterns_Editor_Control.eType_Platform0 || cpte.Type == Patterns_Editor_Control.eType_Platform_m15 || cpte.Type == Patterns_Editor_Control.eType_Platform15 
				 || cpte.Type == Patterns_Editor_Control.eType_Platform_0_LeftBorder || cpte.Type == Patterns_Editor_Control.eType_Platform_0_RightBorder || cpte.Type == Patterns_Editor_Control.eType_Platform_0_Sand
				 || cpte.Type == Patterns_Editor_Control.eType_SpikeDownPlatform)
			{
			}
			else
			{
				go.Translate(Vector3.forward  * -0.15f); // for makeup
			}
			
			// Moves the element from pattern-local x into the world by the pattern's start.
			go.Translate(Vector3.right * CursorXPosition);

			// Spreads creation over frames, one element per frame, which is why the cursor only
			// moves after the loop.
			yield return new WaitForEndOfFrame();
		}

		// beacause all elements are instantiated, move the cursor forward a full pattern length!
		CursorXPosition += cp.TotalWidth;
	}
	
	/// <summary>
	/// Routes the player FSM into the editor-test or game branch, then clears isTestFromEditor so
	/// later loads take the game path; requires mFSM found in Start.
	/// </summary>
	public void EvaluateIfEditorORGame()
	{
		if( JalleTix_Manager.Instance.isTestFromEditor )
		{
			mFSM.Fsm.Event("isEditorPatternTest");
		}
		else
		{
			mFSM.Fsm.Event("isNotEditorPatternTest");
		}
		
		JalleTix_Manager.Instance.isTestFromEditor = false;
	}
	
	private void SetupBuffer() {
		// Pre-builds 19 inactive platforms, 5 each of eType_Platform0, eType_Platform15 and
		// eType_Platform_m15 and 2 each of the left and right borders, parked at y 500 and all
		// tracked in ToDelete.
		for(int i = 0; i < 5; i++) {
			GameObject go = Instantiate(Resources.Load(Patterns_Editor_Control.eType_Platform0), Vector3.up * 500, Quaternion.identity) as GameObject;

			AvailableElements.Add(go); // Buffering
			
			ToDelete.Add(go);
		}
		for(int i = 0; i < 5; i++) {
			GameObject go = Instantiate(Resources.Load(Patterns_Editor_Control.eType_Platform15), Vector3.up * 500, Quaternion.identity) as GameObject; 
			AvailableElements.Add(go);
			
			ToDelete.Add(go);
		}
		for(int i = 0; i < 2; i++) {
			GameObject go = Instantiate(Resources.Load(Patterns_Editor_Control.eType_Platform_0_LeftBorder), Vector3.up * 500, Quaternion.identity) as GameObject; 
			AvailableElements.Add(go);
			
			ToDelete.Add(go);
		}
		for(int i = 0; i < 2; i++) {
			GameObject go = Instantiate(Resources.Load(Patterns_Editor_Control.eType_Platform_0_RightBorder), Vector3.up * 500, Quaternion.identity) as GameObject; 
			AvailableElements.Add(go);
			
			ToDelete.Add(go    );
		}
		for(int i = 0; i < 5; i++) {
			GameObject go = Instantiate(Resources.Load(Patterns_Editor_Control.eType_Platform_m15), Vector3.up * 500, Quaternion.identity) as GameObject; 
			AvailableElements.Add(go);
			
			ToDelete.Add(go);
		}

		foreach(GameObject go in AvailableElements) {
			// Deactivated so they stay hidden until RequestGameObject hands them out.
			go.SetActiveRecursively(false);
		}
	}

	public Transform RequestGameObject(string prefabName, Vector3 Position) {
		// Matches by name, relying on Unity naming instances as the prefab name plus (Clone); the
		// truth test skips entries whose object has been destroyed.
		GameObject tGo = AvailableElements.Find( delegate (GameObject gopy) { bool value = false;  
			
				if(gopy)
				{
					value = gopy.name.Equals(prefabName + "(Clone)");
				}
            	else 
				{
					value = false;
				}
				
				return value;
			}
		);

		// Pooled hit: moved, removed from the pool so it can't be handed out twice, reactivated
		// and sent ReStart so its scripts can reset; receivers are optional.
		if(tGo != null) {
			Transform tIt = tGo.transform; 
			tIt.position = Position;
			AvailableElements.Remove(tGo);
			tGo.SetActiveRecursively(true);
			tIt.gameObject.SendMessage("ReStart", SendMessageOptions.DontRequireReceiver);
			return tIt;
		}

		//Buffer created object for destroy on stop
		GameObject newObject = Instantiate(Resources.Load(prefabName), Position, Quaternion.identity) as GameObject;
		
		// Pool miss: a fresh instance is made; it joins the pool only if SetAvailable is later
		// called for it, and it gets no ReStart message.
		ToDelete.Add(newObject);
		
		return newObject.transform;
	}
	
	/// <summary>
	/// Returns an element to the pool; nothing checks for duplicates, so returning the same object
	/// twice lists it twice.
	/// </summary>
	public void SetAvailable(GameObject go) {
		go.SetActiveRecursively(false);
		AvailableElements.Add(go);
	}
#endregion

	#region Building all level patterns FROM Library XMLS
	// now, all XMLs are loaded into a general list, then used for add patterns by level...
	public void ReadAllLibraryFromResources()
	{
		{
			cPattern tP;
		
			// Tries resource names 0 to 199; results that come back null are skipped, and names
			// from 200 up are never tried.
			for(int x = 0; x < 200; x++)
			{
				
				string fileToRead = x.ToString();
			
				tP = JalleTix_Manager.Instance.DeserializeFromXMLFromResources(fileToRead);
			
				if(tP != null)
				{
					AllPatternsAtLibrary.Add(tP);
				}
			}
		}
		
		// Lists are appended to, not cleared, so reading the library twice would file each pattern
		// twice.
		GenerateListsByLevelBySegment ();
	}
	
	public void ReadAllLibraryFromDisk() {
		//read filenames
		cPattern tP;
		string fileName = string.Empty;
		// Each .txt file in the save directory is read by its name with .txt removed.
		string mDirectory = JalleTix_Manager.Instance.GetSaveDirectory();
		Debug.Log("Leyendo liberia desde: " + mDirectory);
        DirectoryInfo dir = new DirectoryInfo(mDirectory); // Directory 
        FileInfo[] info = dir.GetFiles("*.txt"); // Getting All .txt files
        foreach (FileInfo f in info) 
    	{
			string tFilename = f.Name.Replace(".txt", string.Empty);
			
			tP = JalleTix_Manager.Instance.DeserializeFromXML(tFilename);
			
			if(tP != null)
			{
				// Classic patterns always load; bonus-only ones load just in Bonus mode.
				if(tP.IncludeInClassic)
				{
					AllPatternsAtLibrary.Add(tP);
				}
				else if(tP.IncludeInBonus && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus)
				{
					AllPatternsAtLibrary.Add(tP);
					
					Debug.Log("agregado por bonus: " + tP.ID);
				}
			}
    	}
		
		GenerateListsByLevelBySegment();
	}
	
	/// <summary>
	/// A pattern can land in several levels and in both the AB and BA lists; segment patterns are
	/// excluded from both by ID.
	/// </summary>
	public void GenerateListsByLevelBySegment()
	{
		foreach(	cPattern mP in AllPatternsAtLibrary	)
		{
			if( mP.IncludeInABSegment && mP.ID != "ASegment" && mP.ID != "BSegment" && mP.ID != "PSegment" && mP.ID != "TSegment" )
			{				
				if(mP.IncludeInLevel_1)
				{
					ByLevelPatternForAB[0].Add(mP);
				}

				if(mP.IncludeInLevel_2)
				{
					ByLevelPatternForAB[1].Add(mP);
				}

				if(mP.IncludeInLevel_3)
				{
					ByLevelPatternForAB[2].Add(mP);
				}

				if(mP.IncludeInLevel_4)
				{
					ByLevelPatternForAB[3].Add(mP);
				}

				if(mP.IncludeInLevel_5)
				{
					ByLevelPatternForAB[4].Add(mP);
				}

				if(mP.IncludeInLevel_6)
				{
					ByLevelPatternForAB[5].Add(mP);
				}
				
				if(mP.IncludeInLevel_7)
				{
					ByLevelPatternForAB[6].Add(mP);
				}

				if(mP.IncludeInLevel_8)
				{
					ByLevelPatternForAB[7].Add(mP);
				}

				if(mP.IncludeInLevel_9)
				{
					ByLevelPatternForAB[8].Add(mP);
				}

				if(mP.IncludeInLevel_10)
				{
					ByLevelPatternForAB[9].Add(mP);
				}
			}
			
			// BA
			if( mP.IncludeInBASegment && mP.ID != "ASegment" && mP.ID != "BSegment" && mP.ID != "PSegment" && mP.ID != "TSegment" )
			{				
				if(mP.IncludeInLevel_1)
				{
					ByLevelPatternForBA[0].Add(mP);
				}

				if(mP.IncludeInLevel_2)
				{
					ByLevelPatternForBA[1].Add(mP);
				}

				if(mP.IncludeInLevel_3)
				{
					ByLevelPatternForBA[2].Add(mP);
				}

				if(mP.IncludeInLevel_4)
				{
					ByLevelPatternForBA[3].Add(mP);
				}

				if(mP.IncludeInLevel_5)
				{
					ByLevelPatternForBA[4].Add(mP);
				}

				if(mP.IncludeInLevel_6)
				{
					ByLevelPatternForBA[5].Add(mP);
				}
				
				if(mP.IncludeInLevel_7)
				{
					ByLevelPatternForBA[6].Add(mP);
				}

				if(mP.IncludeInLevel_8)
				{
					ByLevelPatternForBA[7].Add(mP);
				}

				if(mP.IncludeInLevel_9)
				{
					ByLevelPatternForBA[8].Add(mP);
				}

				if(mP.IncludeInLevel_10)
				{
					ByLevelPatternForBA[9].Add(mP);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds one A segment, every AB pattern of that level in library order, one B segment, then
	/// every BA pattern; level is the 0-based index, so values outside 0 to 9 throw.
	/// </summary>
	public void CreateGameLevelForTest(int level)
	{
		Debug.LogWarning("Creating all patterns for the level: " + level + " test.");
		
		AddPatternForThisGame( "ASegments" );

		if(ByLevelPatternForAB[level].Count > 0)
		{
			for( int i = 0; i < ByLevelPatternForAB[level].Count ; i++ )
			{
				cPattern tP = ByLevelPatternForAB[level][i];
				
				AddPatternForThisGameByPT( tP );
			}
		}
		else
		{
			Debug.LogWarning("No patterns AB for: " + level);
		}
		
		AddPatternForThisGame("BSegments");
		
		if(ByLevelPatternForBA[level].Count > 0)
		{
			for( int i = 0; i < ByLevelPatternForBA[level].Count ; i++ )
			{
				cPattern tP = ByLevelPatternForBA[level][i];
				
				AddPatternForThisGameByPT( tP );
			}
		}
		else
		{
			Debug.LogWarning("No patterns BA for: " + level);
		}

	}
	
	/// <summary>
	/// Composes the full game: one or two P segments, then per level an A segment, AB patterns with
	/// some god power slots, a B segment and BA patterns, and finally enables background swapping.
	/// </summary>
	public void CreateGameLevels()
	{
		JalleTix_Manager.Instance.showTutorial = false;
		
		int tutoCount = PlayerPrefs.GetInt("tutoCount",0);

		// Tutorial shows while the stored tutoCount is below 2, and never in Bonus mode.
		if(tutoCount < 2)
		{
			JalleTix_Manager.Instance.showTutorial = true;
		}
		
		if(JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Bonus)
		{
			JalleTix_Manager.Instance.showTutorial = false;
		}
		
		// how many ab and ba patterns there are per level
		int[] ab_Patterns_by_level = new int[10];
		
		int[] ba_Patterns_by_level = new int[10];
		
		// Both counts are lowered by 3: level 1 gets 17 - 3 = 14 AB and 13 - 3 = 10 BA patterns,
		// level 10 gets 21 and 17.
		int mod = -3;
	    int modb = -3;
		
		ab_Patterns_by_level[0] = 17 + mod;
		ba_Patterns_by_level[0] = 13 + modb;
		ab_Patterns_by_level[1] = 18 + mod;
		ba_Patterns_by_level[1] = 14 + modb;
		ab_Patterns_by_level[2] = 18 + mod;
		ba_Patterns_by_level[2] = 14 + modb;
		ab_Patterns_by_level[3] = 19 + mod;
		ba_Patterns_by_level[3] = 15 + modb;
		ab_Patterns_by_level[4] = 19 + mod;
		ba_Patterns_by_level[4] = 16 + modb;
		ab_Patterns_by_level[5] = 20 + mod;
		ba_Patterns_by_level[5] = 16 + modb;
		ab_Patterns_by_level[6] = 21 + mod;
		ba_Patterns_by_level[6] = 17 + modb;
		ab_Patterns_by_level[7] = 22 + mod;
		ba_Patterns_by_level[7] = 18 + modb;
		ab_Patterns_by_level[8] = 23 + mod;
		ba_Patterns_by_level[8] = 19 + modb;
		ab_Patterns_by_level[9] = 24 + mod;
		ba_Patterns_by_level[9] = 20 + modb;
		
		AddPatternForThisGame("PSegments");
		
		if( JalleTix_Manager.Instance.showTutorial )
		{
			// A second P segment when the tutorial is on.
			AddPatternForThisGame("PSegments");
		}
		
		for(int i = 0; i < 10; i++) 
		{
			// Repeat avoidance is per level only.
			UsedPatternsInThisLevel.Clear();
			
			AddPatternForThisGame("ASegments");
			
			if(i == 0 && JalleTix_Manager.Instance.showTutorial && JalleTix_Manager.Instance.CurrentGameMode == JalleTix_Manager.GameModes.Classic)
			{
				AddPatternForThisGame("TSegments");
			}			
		
			// Random.Range on ints excludes the maximum, so with 14 AB slots a power slot falls in
			// 0 to 11 and the last two slots never hold one; slots may coincide.
			int abPosSetThunder = UnityEngine.Random.Range(0, ab_Patterns_by_level[i] - 2);
			
			int abPosSetTsunami = UnityEngine.Random.Range(0, ab_Patterns_by_level[i] - 2);
			
			int abPosSetMeteor = UnityEngine.Random.Range(0, ab_Patterns_by_level[i] - 2);
			
			int abPosSetPW = UnityEngine.Random.Range(0, ab_Patterns_by_level[i] - 2);
			
			bool HasThunder	 = RandomBool();
			bool HasTsunami	 = RandomBool();
			bool HasMeteor	 = RandomBool();
			bool HasPW		 = RandomBool();
			
			// If all four coin flips fail, tsunami is forced on, so every level has at least one
			// power slot.
			if(HasThunder == false)
			{
				if(HasTsunami == false)
				{
					if(HasMeteor == false)
					{
						if(HasPW == false)
						{
							HasTsunami = true;
						}
					}
				}
			}
			
			if( ByLevelPatternForAB[i].Count > 0 )
			{
				int testUsed = 0;
				
				bool isTsunamiUsed = false;

				for(int k = 0; k < ab_Patterns_by_level[i]; k++)
				{									
					// Default draw, used as is if every retry below fails.
					cPattern tPT = ByLevelPatternForAB[i][ UnityEngine.Random.Range(0, ByLevelPatternForAB[i].Count) ];
					
					int _cnt = 0;
					// Up to 41 passes: _cnt runs 0 through 40 before the loop ends.
					do {
						// Select The GodPower - UseTheList ByLevel_GP_Thunder
						if(	k == abPosSetThunder && HasThunder ||
							k == abPosSetTsunami && HasTsunami ||
							k == abPosSetMeteor && HasMeteor ||
							k == abPosSetPW && HasPW)
						{
							// The flag only marks the slot; which power is used comes from r: 0
							// meteor, 1 thunder, 2 tsunami, each falling to the next when its list
							// is empty.
							int r = UnityEngine.Random.Range(0,3);
							
							if(ByLevel_GPThunder_Pattern[i].Count < 1)
							{
								Debug.LogWarning("No god power thunder patterns found for level: " + i);
							}
							
							if(ByLevel_GPTsunami_Pattern[i].Count < 1)
							{
								Debug.LogWarning("No god power tsunami patterns found for level: " + i);
							}
							
							
							if(ByLevel_GPMeteor_Pattern[i].Count < 1)
							{
								Debug.LogWarning("No god power meteor patterns found for level: " + i);
							}
							
							if(r == 0) // Meteor
							{
								if(ByLevel_GPMeteor_Pattern[i].Count > 0)
								{
									tPT = ByLevel_GPMeteor_Pattern[i][ UnityEngine.Random.Range(0, ByLevel_GPMeteor_Pattern[i].Count) ];
								}
								else
								{
									r = 1;
								}
							}
							
							if(r == 1) // Thunder
							{
								if(ByLevel_GPThunder_Pattern[i].Count > 0)
								{
									tPT = ByLevel_GPThunder_Pattern[i][ UnityEngine.Random.Range(0, ByLevel_GPThunder_Pattern[i].Count) ];
								}
								else
								{
									r = 2;
								}
							}
							
							if(r == 2) // Tsunami
							{
								// Tsunami at most once per level; a second tsunami pick takes
								// meteor, then thunder, and if neither exists the default draw
								// from the AB list stays.
								if(isTsunamiUsed == false && ByLevel_GPTsunami_Pattern[i].Count > 0)
								{
									tPT = ByLevel_GPTsunami_Pattern[i][ UnityEngine.Random.Range(0, ByLevel_GPTsunami_Pattern[i].Count) ];
									
									isTsunamiUsed = true;
								}
								else // Meteor
								{
									if(ByLevel_GPMeteor_Pattern[i].Count > 0)
									{
										tPT = ByLevel_GPMeteor_Pattern[i][ UnityEngine.Random.Range(0, ByLevel_GPMeteor_Pattern[i].Count) ];
									}
									else if(ByLevel_GPThunder_Pattern[i].Count > 0)
									{
										tPT = ByLevel_GPThunder_Pattern[i][ UnityEngine.Random.Range(0, ByLevel_GPThunder_Pattern[i].Count) ];
									}
									else
									{
										Debug.LogWarning("god power pattern not found for level: " + i);
									}
								}
							}
							
							UsedPatternsInThisLevel.Add( tPT );
							
							// Power slots take one pass; the chosen pattern may repeat one already
							// used this level.
							break;
						}
						else
						{	
							// Generate a random element
							tPT = ByLevelPatternForAB[i][ UnityEngine.Random.Range(0, ByLevelPatternForAB[i].Count) ];
							
							// retry until it's nt rep!
							if(!UsedPatternsInThisLevel.Contains(tPT) && !ContainsGPowers(tPT))
							{
								// Normal slots accept only patterns not yet used in this level and
								// free of powers; after 41 failed draws the last draw is used
								// anyway.
								UsedPatternsInThisLevel.Add( tPT );
								break;
							}
						}
						_cnt++;
					}while( _cnt <= 40);
					
					AddPatternForThisGameByPT( tPT );
				}	
			}
			else
			{
				Debug.LogWarning("No patterns AB for: " + i);
			}

			// The B segment splits the AB and BA halves of the level.
			AddPatternForThisGame("BSegments");
			
			if(ByLevelPatternForBA[i].Count > 0)
			{		
				for(int k = 0; k < ba_Patterns_by_level[i]; k++)
				{	
					cPattern tPT = ByLevelPatternForBA[i][ UnityEngine.Random.Range(0, ByLevelPatternForBA[i].Count) ];
					
					int _cnt = 0;
					do {
						// BA draws only avoid repeats; they don't filter out powers.
						tPT = ByLevelPatternForBA[i][ UnityEngine.Random.Range(0, ByLevelPatternForBA[i].Count) ];

						// retry until it's nt rep!
						if(!UsedPatternsInThisLevel.Contains(tPT))
						{
							UsedPatternsInThisLevel.Add( tPT );
							break;
						}
						_cnt++;
					}while( _cnt <= 40);
					
					AddPatternForThisGameByPT( tPT );
					
					UsedPatternsInThisLevel.Add( tPT );
				}
			}
			else
			{
				Debug.LogWarning("No patterns BA for: " + i);
			}
		}
		
		Debug.Log("Patrones disponibles. Total: " + AllPatternsAtLibrary.Count);
		
		// Lets Update start moving the backgrounds now that all segment positions exist.
		ABSegmentsHasSetup = true;
		
		// Dunes receive every A and B position in build order.
		mDunesBackgroundMan.Setup( Dest_Positions );
	}
	
	/// <summary>
	/// Matches by ID rather than by reference and logs an error on a hit.
	/// </summary>
	private bool CustomPatternContains(cPattern mP)
	{
		foreach(cPattern tP in UsedPatternsInThisLevel)
		{
			if( tP.ID == mP.ID )
			{
				Debug.LogError("Seleccionado antes: " + mP.ID);
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Destroys every tracked object, pooled or in play.
	/// </summary>
	public void DestroyCreatedElements()
	{
		foreach(GameObject go in ToDelete) {
			Destroy(go);
		}
	}
	
	/// <summary>
	/// Case-sensitive substring test on each element's Type, stopping at the first match.
	/// </summary>
	public bool ContainsGPowers(cPattern c)
	{
		foreach(cPatternElement i in c.PatternElements)
		{
			if(i.Type.Contains("Thunder"))
			{
				return true;
			}
			if(i.Type.Contains("Tsunami"))
			{
				return true;
			}
			if(i.Type.Contains("Meteor"))
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool RandomBool()
	{
		// Range(0, 2) on ints yields 0 or 1, so each result has even odds.
		int coin = UnityEngine.Random.Range(0,2);
		
		if( coin == 1)
		{
			return true;
		}
		return false;
	}
	#endregion
}
