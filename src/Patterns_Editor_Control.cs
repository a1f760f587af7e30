/*
 * A level-pattern editor: the user lays a left-to-right run of floor tiles and places hazards,
 * items and triggers on top with the mouse, then saves, loads or test-plays the result through the
 * JalleTix_Manager singleton. Floor buttons go through AddPlatform, which lays tiles from CursorX
 * and tracks the height step LevelY. Other buttons go through InstantiateToPositioning, after
 * which Update moves the object with the mouse until a left click commits it through AddElement.
 * DictGoPe, FloorPlatformsList and DictPlatformsLevelY tie scene objects to the elements of
 * mCurrentPattern, so every add or delete must update them together. Start creates these
 * collections and the pattern root, so no click handler works before it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class Patterns_Editor_Control : MonoBehaviour {

    //*******************
    public Transform CursorXSphere;
    /// <summary>
    /// Vertical distance between floor levels. AddPlatform multiplies LevelY by it, so at LevelY 2
    /// a tile is raised 2 * 2.089 = 4.178 above level 0.
    /// </summary>
    float LevelUpHeight = 2.089f;
    /// <summary>
    /// Base y added to every floor tile laid by AddPlatform. With the step above, a level 0 tile
    /// sits at y -15.3699 and a level 1 tile at -13.2809.
    /// </summary>
    float LevelUpYOffset = -15.3699f;

    //*******************
    public GameObject PatternRoot_Prefab;
    public GameObject StoneFragment_Prefab;
    public GameObject RandomBonusItem_Prefab;
    public GameObject Cobra_Prefab;
    public GameObject Cocodrille_Prefab;
    public GameObject Idol_Prefab;
    public GameObject Sand_Prefab;
    public GameObject SpikePlatform_Prefab;
    public GameObject SpikeDownPlatform_Prefab;
    public GameObject Spring_Prefab;
    public GameObject Tumbleweed_Prefab;
    public GameObject WaterPit_Prefab;
    public GameObject Wheel_Prefab;
    public GameObject Scorpion_Prefab;
    public GameObject Platform_0_Prefab;
    public GameObject Platform_15_Prefab;
    public GameObject Platform_m15_Prefab;
    public GameObject Platform_0_Sand_Prefab;
    public GameObject Platform_0_LeftBorder_Prefab;
    public GameObject Platform_0_RightBorder_Prefab;
    public GameObject Meteor_1_Prefab;
    public GameObject Meteor_2_Prefab;
    public GameObject Meteor_3_Prefab;
    public GameObject Meteor_4_Prefab;
    public GameObject Meteor_5_Prefab;
    public GameObject Tsunami_1_Prefab;
    public GameObject Tsunami_2_Prefab;
    public GameObject Tsunami_3_Prefab;
    public GameObject Tsunami_4_Prefab;
    public GameObject Tsunami_5_Prefab;
    public GameObject Thunder_1_Prefab;
    public GameObject Thunder_2_Prefab;
    public GameObject Thunder_3_Prefab;
    public GameObject Thunder_4_Prefab;
    public GameObject Thunder_5_Prefab;
    public GameObject LongPitWoodSpikes_Prefab;
    public GameObject MovingPlatform_Down_Prefab;
    public GameObject MovingPlatform_LeftRight_Prefab;
    public GameObject MovingPlatform_Up_Prefab;
    public GameObject FragilePlatform_Prefab;
    public GameObject FragilePlatformTrap_Prefab;
    public GameObject TablePlatform_Prefab;
    public GameObject HousePlatform_1_Prefab;
    public GameObject HousePlatform_2_Prefab;
    public GameObject SpikeBall_1_Prefab;
    public GameObject SpikeBall_2_Prefab;
    public GameObject SpikeBall_3_Prefab;

    //*******************
    public SpriteText spText_Open;
    public SpriteText spText_SaveAs;
    public SpriteText spTextCurrentID;
    /// <summary>
    /// Click_Thunder, Click_Tsunami and Click_Meteor read these texts. Only the exact strings "1"
    /// to "5" choose a variant prefab, and any other text places nothing.
    /// </summary>
    public SpriteText spText_ThunderLevel;
    public SpriteText spText_MeteorLevel;
    public SpriteText spText_TsunamiLevel;
    /// <summary>
    /// Parsed with int.Parse in Click_TestAllPatternsByLevel, so text that is not an integer throws
    /// there.
    /// </summary>
    public SpriteText spText_TestLevel;
    /// <summary>
    /// These toggles use two states, "Include" and "State 1". SetGUIStatesToPattern treats only
    /// "Include" as true.
    /// </summary>
    public UIStateToggleBtn IncludeAB;
    public UIStateToggleBtn IncludeBA;
    public UIStateToggleBtn IncludeClassic;
    public UIStateToggleBtn IncludeBonus;
    /// <summary>
    /// Entries 0 to 9 map to IncludeInLevel_1 through IncludeInLevel_10. The list needs at least
    /// ten entries, or UpdateGUIStates and SetGUIStatesToPattern throw.
    /// </summary>
    public List<UIStateToggleBtn> IncludeLevelsGUI;
    /// <summary>
    /// World x where the left edge of the next floor tile goes. CursorXSphere shows this position
    /// at y -3.5.
    /// </summary>
    public float CursorX;
    /// <summary>
    /// Current floor height in steps. Sloped tiles raise or lower it, and AddElement stores it in
    /// each new element.
    /// </summary>
    public int LevelY; 

    //*******************
    private Transform pRootTransform;
    private cPattern mCurrentPattern;
    /// <summary>
    /// Set by Click_Hole after it lays a right border. The next AddPlatform call first lays a left
    /// border and clears it.
    /// </summary>
    private bool inHole;
    /// <summary>
    /// The object that follows the mouse while waitingNewClick is true, either freshly instantiated
    /// or an existing one picked up again.
    /// </summary>
    private GameObject mCurrentPositioningObject;
    /// <summary>
    /// The type string recorded for mCurrentPositioningObject when it is committed.
    /// </summary>
    private string mCurrentPositioningElementType;
    bool waitingNewClick;
    /// <summary>
    /// Maps each placed scene object to its element in mCurrentPattern.PatternElements. Deleting or
    /// re-placing an object can then drop exactly that element.
    /// </summary>
    Dictionary<GameObject, cPatternElement> DictGoPe;
    /// <summary>
    /// Floor-type tiles only, kept sorted by ascending world x. The last entry is the rightmost
    /// tile, which the cursor and LevelY are restored from.
    /// </summary>
    List<GameObject> FloorPlatformsList;
    /// <summary>
    /// The LevelY value after each floor tile was laid. It restores LevelY after opening a pattern
    /// or deleting the last tile.
    /// </summary>
    Dictionary<GameObject, int> DictPlatformsLevelY;

    //*******************
    public static string eType_StoneFragment = "StoneFragmentItem";
    public static string eType_RandomBonusItem = "RandomBonusItem";
    public static string eType_Cobra = "Cobra";
    public static string eType_Cocodrille = "Cocodrille";
    public static string eType_Idol = "Idol";
    public static string eType_Sand = "Sand";
    public static string eType_SpikePlatform = "SpikePlatform";
    public static string eType_SpikeDownPlatform = "SpikeDownPlatform";
    public static string eType_Spring = "Spring";
    public static string eType_Tumbleweed = "Tumbleweed";
    public static string eType_WaterPit = "WaterPit";
    public static string eType_Wheel = "Wheel";
    public static string eType_Scorpion = "Scorpion";
    public static string eType_Platform0 = "Platform_0";
    public static string eType_Platform15 = "Platform_15";
    public static string eType_Platform_m15 = "Platform_m15";
    public static string eType_Platform_0_Sand = "Platform_0_Sand";
    public static string eType_Platform_0_LeftBorder = "Platform_0_LeftBorder";
    public static string eType_Platform_0_RightBorder = "Platform_0_RightBorder";
    public static string eType_Meteor_1 = "Meteor_1_Trigger";
    public static string eType_Meteor_2 = "Meteor_2_Trigger";
    public static string eType_Meteor_3 = "Meteor_3_Trigger";
    public static string eType_Meteor_4 = "Meteor_4_Trigger";
    public static string eType_Meteor_5 = "Meteor_5_Trigger";
    public static string eType_Tsunami_1 = "Tsunami_1_Trigger";
    public static string eType_Tsunami_2 = "Tsunami_2_Trigger";
    public static string eType_Tsunami_3 = "Tsunami_3_Trigger";
    public static string eType_Tsunami_4 = "Tsunami_4_Trigger";
    public static string eType_Tsunami_5 = "Tsunami_5_Trigger";
    public static string eType_Thunder_1 = "Thunder_1_Trigger";
    public static string eType_Thunder_2 = "Thunder_2_Trigger";
    public static string eType_Thunder_3 = "Thunder_3_Trigger";
    public static string eType_Thunder_4 = "Thunder_4_Trigger";
    public static string eType_Thunder_5 = "Thunder_5_Trigger";
    public static string eType_LongPitWoodSpikes = "LongPitWoodSpikes";
    public static string eType_MovingPlatform_Down = "MovingPlatform_Down";
    public static string eType_MovingPlatform_LeftRight = "MovingPlatform_LeftRight";
    public static string eType_MovingPlatform_Up = "MovingPlatform_Up";
    public static string eType_FragilePlatform = "FragilePlatform";
    public static string eType_FragilePlatformTrap = "FragilePlatformTrap";
    public static string eType_TablePlatform_Prefab = "TablePlatform";
    public static string eType_HousePlatform_1_Prefab = "HousePlatform_1";
    public static string eType_HousePlatform_2_Prefab = "HousePlatform_2";
    public static string eType_SpikeBall_1_Prefab = "SpikeBall_1";
    public static string eType_SpikeBall_2_Prefab = "SpikeBall_2";
    public static string eType_SpikeBall_3_Prefab = "SpikeBall_3";

    void Awake()
    {
        // Runs in Awake so the manager flag is set before any Start method runs.
        JalleTix_Manager.Instance.showGPowersIcon = true;
    }

    // Use this for initialization
    void Start()
    {

        // The editor scene runs under the Bonus game mode, with time scale forced to 1 so anything
        // time-driven in the scene moves at normal speed.
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
        Time.timeScale = 1;
        // Every other method assumes these collections exist, so they must be created before any
        // click or Update work.
        DictGoPe = new Dictionary<GameObject, cPatternElement>();
        FloorPlatformsList = new List<GameObject>();
        DictPlatformsLevelY = new Dictionary<GameObject, int>();
        mCurrentPattern = new cPattern();
        // The new pattern gets the next free numeric ID from the save directory, with AB, level 1
        // and Classic included by default.
        mCurrentPattern.ID = generateNewID();
        mCurrentPattern.IncludeInABSegment = true;
        mCurrentPattern.IncludeInLevel_1 = true;
        mCurrentPattern.IncludeInClassic = true;
        // Needs mCurrentPattern to be assigned first, because it reads the pattern's flags.
        UpdateGUIStates();
        GameObject goPatternRoot = Instantiate(PatternRoot_Prefab, Vector3.zero, Quaternion.identity) as GameObject;
        pRootTransform = goPatternRoot.transform;
        CursorXSphere.transform.position = new Vector3(CursorX, -3.5f, 0);

        // Set elsewhere when returning from a test run. The flag is cleared first so the reopen
        // happens only once, then the tested ID is reopened through the normal open path.
        if (JalleTix_Manager.Instance.loadSceneImmediatlyFromTested)
        {
            JalleTix_Manager.Instance.loadSceneImmediatlyFromTested = false;
            spText_Open.Text = JalleTix_Manager.Instance.lastIDForEditorTest;
            Click_Open();
        }

    }

    /// <summary>
    /// Pushes the pattern's include flags onto the toggle buttons. It first forces at least one of
    /// AB/BA and at least one of Bonus/Classic, defaulting to AB and Classic. For example, a loaded
    /// pattern with AB and BA both false comes out with AB true and its toggle on "Include".
    /// </summary>
    private void UpdateGUIStates()
    {
        spTextCurrentID.Text = "ID: " + mCurrentPattern.ID;

        if (mCurrentPattern.IncludeInABSegment == false && mCurrentPattern.IncludeInBASegment == false)
        {
            mCurrentPattern.IncludeInABSegment = true;

        }

        if (mCurrentPattern.IncludeInBonus == false && mCurrentPattern.IncludeInClassic == false)
        {
            mCurrentPattern.IncludeInClassic = true;

        }
        
        // "Include" means on and "State 1" means off. SetGUIStatesToPattern reads these names
        // back, so both methods must use the same state names.
        if (mCurrentPattern.IncludeInABSegment)
        {
            IncludeAB.SetToggleState("Include");
        }
        else
        {
            IncludeAB.SetToggleState("State 1"); 
        }

        if (mCurrentPattern.IncludeInBASegment)
        {
            IncludeBA.SetToggleState("Include");
        }

        else
        {
            IncludeBA.SetToggleState("State 1");
        }
        
        if (mCurrentPattern.IncludeInBonus)
        {
            IncludeBonus.SetToggleState("Include");
        }
        else
        {
            IncludeBonus.SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInClassic)
        {
            IncludeClassic.SetToggleState("Include");
        }
        else
        {
            IncludeClassic.SetToggleState("State 1");
        }

       

        // Per-level flags map by position: IncludeInLevel_1 goes to entry 0, and so on up to
        // IncludeInLevel_10 at entry 9.
        if (mCurrentPattern.IncludeInLevel_1)
        {
            IncludeLevelsGUI[0].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[0].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_2)
        {
            IncludeLevelsGUI[1].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[1].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_3)
        {
            IncludeLevelsGUI[2].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[2].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_4)
        {
            IncludeLevelsGUI[3].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[3].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_5)
        {
            IncludeLevelsGUI[4].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[4].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_6)
        {
            IncludeLevelsGUI[5].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[5].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_7)
        {
            IncludeLevelsGUI[6].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[6].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_8)
        {
            IncludeLevelsGUI[7].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[7].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_9)
        {
            IncludeLevelsGUI[8].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[8].SetToggleState("State 1");
        }

        if (mCurrentPattern.IncludeInLevel_10)
        {
            IncludeLevelsGUI[9].SetToggleState("Include");
        }
        else
        {
            IncludeLevelsGUI[9].SetToggleState("State 1");
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (waitingNewClick)
        {
            // While an object is being positioned it tracks the mouse. The depth given is the
            // camera's distance along z (28.88 after Open or New), so the point lands on the z = 0
            // plane.
            Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.mainCamera.transform.position.z * -1));
            // Puts the object at z -0.15, slightly in front of the floor tiles. This matches the z
            // offset LoadPattern applies to non-floor elements.
            pos.z = -0.15f;
            mCurrentPositioningObject.transform.position = pos;

            // A left click commits the object at its current x/y and the current LevelY, adding a
            // new element and a new DictGoPe link.
            if (Input.GetMouseButtonDown(0))
            {
                AddElement(new Vector2(mCurrentPositioningObject.transform.position.x, mCurrentPositioningObject.transform.position.y), mCurrentPositioningElementType, mCurrentPositioningObject);
                waitingNewClick = false;
            }

            // The Delete key drops any data linked to the object, destroys it and leaves
            // positioning mode with a placeholder type.
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                DeletePatternElement(mCurrentPositioningObject);
                Destroy(mCurrentPositioningObject);
                mCurrentPositioningElementType = "--NoType--";
                waitingNewClick = false;
            }
            

        }
        else
        {


            if (Input.GetMouseButtonDown(0))
            {
                // When not positioning, a click raycasts up to 1000 units. Objects whose names
                // contain "Btt" or "txt" are treated as interface and ignored.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    string name = hit.collider.gameObject.name;
                    
                    if (!name.Contains("Btt") && !name.Contains("txt"))
                    {
                        Debug.Log(name);
                        // A hit on a child named with "Collider" stands for its parent, which is
                        // the object linked in DictGoPe.
                        if (name.Contains("Collider"))
                        {
                            // If ReAttachElement accepted the object, its old element is removed
                            // now. The commit click then re-adds it at the new position through
                            // AddElement, avoiding a duplicate DictGoPe key.
                            ReAttachElement(hit.collider.transform.parent.gameObject);
                            if (waitingNewClick) DeletePatternElement(hit.collider.transform.parent.gameObject);
                        }
                        else
                        {
                            ReAttachElement(hit.collider.gameObject);
                            if (waitingNewClick) DeletePatternElement(hit.collider.gameObject);
                        }
                    }

                }
            }
        }

        // D removes the rightmost floor tile. The count check keeps at least one tile, because the
        // LevelY lookup and SetCursorXPositionAtEnd index the last entry.
        if (FloorPlatformsList.Count > 1 && Input.GetKeyDown(KeyCode.D))
        {
            Camera.mainCamera.GetComponent<EditorcameraControl>().automatic = true;
            Debug.Log("Deleting floor platform");
            OrderFloorPlatformsList();
            SetCursorXPositionAtEnd();
            GameObject floorPl = FloorPlatformsList[FloorPlatformsList.Count - 1];
            FloorPlatformsList.Remove(floorPl);
            DeletePatternElement(floorPl);
            Destroy(floorPl);
            waitingNewClick = false;
            // Called again after the removal, so the cursor ends at the right edge of the new
            // rightmost tile. LevelY is then restored from that tile's recorded level.
            SetCursorXPositionAtEnd();
            LevelY = DictPlatformsLevelY[FloorPlatformsList[FloorPlatformsList.Count - 1]];
        }


    }

    //*************************************
    public void Click_Cocodrille()
    {
        InstantiateToPositioning(Cocodrille_Prefab, eType_Cocodrille);
    }
    public void Click_Scorpion()
    {
        InstantiateToPositioning(Scorpion_Prefab, eType_Scorpion);
    }
    public void Click_Idol()
    {
        InstantiateToPositioning(Idol_Prefab, eType_Idol);
    }
    public void Click_Cobra()
    {
        InstantiateToPositioning(Cobra_Prefab, eType_Cobra);
    }
    public void Click_Tumbleweed()
    {
        InstantiateToPositioning(Tumbleweed_Prefab, eType_Tumbleweed);
    }
    public void Click_Spring()
    {
        InstantiateToPositioning(Spring_Prefab, eType_Spring);
    }
    public void Click_Wheel()
    {
        InstantiateToPositioning(Wheel_Prefab, eType_Wheel);
    }
    public void Click_SpikePlatform()
    {
        InstantiateToPositioning(SpikePlatform_Prefab, eType_SpikePlatform);
    }
    public void Click_TablePlatform()
    {
        InstantiateToPositioning(TablePlatform_Prefab, eType_TablePlatform_Prefab);
    }
    public void Click_SpikeDownPlatform()
    {
        // SpikeDownPlatform and WaterPit are laid as flat floor tiles at the cursor, not dragged
        // with the mouse.
        AddPlatform(SpikeDownPlatform_Prefab, 0, 0, eType_SpikeDownPlatform);
    }
    public void Click_WaterPit()
    {
        AddPlatform(WaterPit_Prefab, 0, 0, eType_WaterPit);
    }
    public void Click_Sand()
    {
        InstantiateToPositioning(Sand_Prefab, eType_Sand);
    }
    public void Click_LongPitWoodSpikes()
    {
        InstantiateToPositioning(LongPitWoodSpikes_Prefab, eType_LongPitWoodSpikes);
    }
    public void Click_MovingPlatform_Down()
    {
        InstantiateToPositioning(MovingPlatform_Down_Prefab, eType_MovingPlatform_Down);
    }
    public void Click_MovingPlatform_LeftRight()
    {
        InstantiateToPositioning(MovingPlatform_LeftRight_Prefab, eType_MovingPlatform_LeftRight);
    }
    public void Click_MovingPlatform_Up()
    {
        InstantiateToPositioning(MovingPlatform_Up_Prefab, eType_MovingPlatform_Up);
    }
    public void Click_FragilePlatform()
    {
        InstantiateToPositioning(FragilePlatform_Prefab, eType_FragilePlatform);
    }
    public void Click_FragilePlatformTrap()
    {
        InstantiateToPositioning(FragilePlatformTrap_Prefab, eType_FragilePlatformTrap);
    }
    public void Click_HousePlatform_1()
    {
        InstantiateToPositioning(HousePlatform_1_Prefab, eType_HousePlatform_1_Prefab);
    }
    public void Click_HousePlatform_2()
    {
        InstantiateToPositioning(HousePlatform_2_Prefab, eType_HousePlatform_2_Prefab);
    }
    public void Click_SpikeBall_1()
    {
        InstantiateToPositioning(SpikeBall_1_Prefab, eType_SpikeBall_1_Prefab);
    }
    public void Click_SpikeBall_2()
    {
        InstantiateToPositioning(SpikeBall_2_Prefab, eType_SpikeBall_2_Prefab);
    }
    public void Click_SpikeBall_3()
    {
        InstantiateToPositioning(SpikeBall_3_Prefab, eType_SpikeBall_3_Prefab);
    }
    //*************************************

    //*************************************
    public void Click_Open()
    {
        // Clears the test flag, destroys every linked object, resets the camera and rebuilds the
        // scene from the file named in spText_Open.
        JalleTix_Manager.Instance.isTestFromEditor = false;

        Debug.Log("Open " + spText_Open.text);
        foreach (KeyValuePair<GameObject, cPatternElement> kvp in DictGoPe)
        {
            Debug.Log("Deleted: " + kvp.Key);
            Destroy(kvp.Key);
        }
        DictGoPe.Clear();
        FloorPlatformsList.Clear();
        Camera.mainCamera.transform.position = new Vector3(0, -3.68f, -28.88f);
        Camera.mainCamera.GetComponent<EditorcameraControl>().automatic = true;
        mCurrentPattern = JalleTix_Manager.Instance.DeserializeFromXML(spText_Open.text);
        UpdateGUIStates();
        LoadPattern(mCurrentPattern);
        // Indexes the last floor tile, so a pattern with no floor-type elements throws here (and
        // already in LoadPattern's cursor step).
        LevelY = DictPlatformsLevelY[FloorPlatformsList[FloorPlatformsList.Count - 1]];
        inHole = false;
    }
    
    public void Click_Save()
    {
        Debug.Log("Save " + mCurrentPattern.ID);
        // Copies the toggle states into the pattern first, so saved flags match what the user
        // sees.
        SetGUIStatesToPattern();
        // Elements are written in ascending local x, left to right. IDElement values are not
        // renumbered by the sort.
        mCurrentPattern.PatternElements.Sort(delegate(cPatternElement x, cPatternElement y)
        {
            return x.LocalPosition.x.CompareTo(y.LocalPosition.x);
        });
        
        JalleTix_Manager.Instance.SerializeToXML(mCurrentPattern, mCurrentPattern.ID);
    }

    public void Click_New()
    {
        JalleTix_Manager.Instance.isTestFromEditor = false;
        // Only AB and level 1 are set here. UpdateGUIStates at the end also turns Classic on,
        // because Bonus and Classic are both false.
        mCurrentPattern = new cPattern();
        mCurrentPattern.ID = generateNewID();
        mCurrentPattern.IncludeInABSegment = true;
        mCurrentPattern.IncludeInLevel_1 = true;
        
        Debug.Log("New " + mCurrentPattern.ID);
        foreach (KeyValuePair<GameObject, cPatternElement> kvp in DictGoPe)
        {
            Destroy(kvp.Key);
        }
        DictGoPe.Clear();
        FloorPlatformsList.Clear();
        Camera.mainCamera.transform.position = new Vector3(0, -3.68f, -28.88f);
        Camera.mainCamera.GetComponent<EditorcameraControl>().automatic = true;
        // The cursor and level go back to the origin so the first tile starts at x 0 on level 0.
        CursorX = 0;
        LevelY = 0;
        inHole = false;
        CursorXSphere.transform.position = new Vector3(CursorX, -3.5f, 0);
        UpdateGUIStates();
    }

    public void Click_SaveAs()
    {
        Debug.Log("Save As " + spText_SaveAs.text);
        SetGUIStatesToPattern();
        // The pattern is renamed to the Save As text and written under that name. It is then
        // reopened from disk, so the scene and ID match the new file.
        mCurrentPattern.ID = spText_SaveAs.Text;
        mCurrentPattern.PatternElements.Sort(delegate(cPatternElement x, cPatternElement y)
        {
            return x.LocalPosition.x.CompareTo(y.LocalPosition.x);
        });
        JalleTix_Manager.Instance.SerializeToXML(mCurrentPattern, spText_SaveAs.text);
        spText_Open.Text = spText_SaveAs.Text;
        Click_Open();
    }

    /// <summary>
    /// Returns one more than the highest integer file name among the *.txt files in the save
    /// directory, padded to two digits below 10. Names that do not parse as integers are ignored.
    /// For example, "07.txt", "12.txt" and "notes.txt" give "13", "07.txt" alone gives "08", and no
    /// numeric files leave "-1", which gives "00".
    /// </summary>
    string generateNewID()
    {
        string newID = string.Empty;
        string path = JalleTix_Manager.Instance.GetSaveDirectory();
        DirectoryInfo parent = new DirectoryInfo(path);
        FileInfo[] filesInDir = parent.GetFiles("*.txt");
        foreach (FileInfo fi in filesInDir)
        {
            Debug.Log(fi.Name);
        }
        string lastFilename = "-1";
        if (filesInDir.Length > 0)
        {
            int highest = -1;
            foreach (FileInfo fi in filesInDir)
            {
                int n;
                if (int.TryParse(fi.Name.Replace(".txt", string.Empty), out n) && n > highest)
                {
                    highest = n;
                    lastFilename = fi.Name;
                }
            }
        }

        lastFilename = lastFilename.Replace(".txt", string.Empty);


        int newPatternID = 0;
        Debug.Log("-Z " + lastFilename);
        int.TryParse(lastFilename, out newPatternID);
        newPatternID++;
        if (newPatternID < 10)
        {
            newID = "0";
        }
        newID += newPatternID.ToString();

        return newID;
    }

    public void SaveLastID(int FinalID)
    {
    }
    //*************************************

    public void Click_Test()
    {
        // Saves first so the game scene loads the version on disk. The stored ID lets Start reopen
        // this pattern when the editor is loaded again with loadSceneImmediatlyFromTested set.
        Click_Save();
        JalleTix_Manager.Instance.isTestFromEditor = true;
        JalleTix_Manager.Instance.lastIDForEditorTest = mCurrentPattern.ID;
        JalleTix_Manager.Instance.isTestFromEditorByLevel = false;
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
        Application.LoadLevel("MainGameLoop");
    }

    public void Click_TestAllPatternsByLevel()
    {

        Click_Save();
        JalleTix_Manager.Instance.lastIDForEditorTest = mCurrentPattern.ID;
        JalleTix_Manager.Instance.isTestFromEditor = true;
        JalleTix_Manager.Instance.isTestFromEditorByLevel = true;
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
        // The level to test comes from spText_TestLevel. Non-numeric text throws before the scene
        // change.
        JalleTix_Manager.Instance.isTestFromEditorByLevel_levelToTest = int.Parse(spText_TestLevel.Text);
        Application.LoadLevel("MainGameLoop");
    }

    private void AddElement(Vector2 LocalPosition, string eType, GameObject goInstatiated)
    {
        cPatternElement cPE = new cPatternElement();
        // The ID is the list count at insertion, so a list of 3 elements gives "3". After
        // removals, a later element can receive an ID another element already holds.
        cPE.IDElement = mCurrentPattern.PatternElements.Count.ToString();
        cPE.LocalPosition = LocalPosition;
        cPE.Type = eType;
        cPE.mLevelY = LevelY;
        mCurrentPattern.PatternElements.Add(cPE);
        LinkGOElement(goInstatiated, cPE);
        // These eight types count as floor tiles. LoadPattern repeats the same test, so a new
        // floor type has to be added in both places.
        if (eType == eType_Platform0 || eType == eType_Platform_m15 || eType == eType_Platform15 || eType == eType_Platform_0_LeftBorder || eType == eType_Platform_0_RightBorder || eType == eType_Platform_0_Sand || eType == eType_WaterPit || eType == eType_SpikeDownPlatform)
        {
            FloorPlatformsList.Add(goInstatiated);
            OrderFloorPlatformsList();
        }
    }

    private void LinkGOElement(GameObject go, cPatternElement cPE)
    {
        // Dictionary.Add throws if the object is already linked, which is why Update removes an
        // old link before re-placing an object.
        DictGoPe.Add(go, cPE);
    }
    /// <summary>
    /// Objects that are neither linked nor floor tiles are ignored. Removing a floor tile re-sorts
    /// the list so its last entry stays the rightmost.
    /// </summary>
    private void DeletePatternElement(GameObject go)
    {
        if (DictGoPe.ContainsKey(go))
        {
            mCurrentPattern.PatternElements.Remove(DictGoPe[go]);
            DictGoPe.Remove(go);
        }
        if (FloorPlatformsList.Contains(go))
        {
            FloorPlatformsList.Remove(go);
            OrderFloorPlatformsList();
        }
    }

    private void InstantiateToPositioning(GameObject prefab, string eType)
    {
        // Created with no explicit position and parented to the pattern root. The next Update
        // frame moves it under the mouse.
        mCurrentPositioningObject = Instantiate(prefab) as GameObject;
        mCurrentPositioningObject.transform.parent = pRootTransform;
        mCurrentPositioningElementType = eType;
        waitingNewClick = true;
    }

    private void ReAttachElement(GameObject goHitted)
    {
        // Only objects whose tag contains one of these substrings can be picked up again. Other
        // objects, such as plain floor tiles, are left as they are.
        if (goHitted.transform.tag.Contains("SpikeDownPlatformBug") || goHitted.transform.tag.Contains("Trigger") || goHitted.transform.tag.Contains("Item") || goHitted.transform.tag.Contains("Icon") || goHitted.transform.tag.Contains("MovingPlatform"))
        {

            mCurrentPositioningObject = goHitted;
            // Unity names instantiated copies "<prefab>(Clone)", so stripping that suffix gives
            // back the prefab name, which is also the type string.
            mCurrentPositioningElementType = goHitted.name.Replace("(Clone)", string.Empty);
            waitingNewClick = true;
        }
    }

    /// <summary>
    /// The reverse of UpdateGUIStates: each flag becomes true only when its toggle's state name is
    /// exactly "Include".
    /// </summary>
    public void SetGUIStatesToPattern()
    {
        Debug.Log("LLLL1111:  " + IncludeLevelsGUI[0].StateName);
        Debug.Log("LLLL5555:  " + IncludeLevelsGUI[4].StateName);
        
        mCurrentPattern.IncludeInABSegment = (IncludeAB.StateName == "Include");
        mCurrentPattern.IncludeInBASegment = (IncludeBA.StateName == "Include");
        mCurrentPattern.IncludeInBonus = (IncludeBonus.StateName == "Include");
        mCurrentPattern.IncludeInClassic = (IncludeClassic.StateName == "Include");

        mCurrentPattern.IncludeInLevel_1 = (IncludeLevelsGUI[0].StateName == "Include");
        mCurrentPattern.IncludeInLevel_2 = (IncludeLevelsGUI[1].StateName == "Include");
        mCurrentPattern.IncludeInLevel_3 = (IncludeLevelsGUI[2].StateName == "Include");
        mCurrentPattern.IncludeInLevel_4 = (IncludeLevelsGUI[3].StateName == "Include");
        mCurrentPattern.IncludeInLevel_5 = (IncludeLevelsGUI[4].StateName == "Include");
        mCurrentPattern.IncludeInLevel_6 = (IncludeLevelsGUI[5].StateName == "Include");
        mCurrentPattern.IncludeInLevel_7 = (IncludeLevelsGUI[6].StateName == "Include");
        mCurrentPattern.IncludeInLevel_8 = (IncludeLevelsGUI[7].StateName == "Include");
        mCurrentPattern.IncludeInLevel_9 = (IncludeLevelsGUI[8].StateName == "Include");
        mCurrentPattern.IncludeInLevel_10 = (IncludeLevelsGUI[9].StateName == "Include");
        Debug.Log("------->> " + mCurrentPattern.IncludeInLevel_5);
    }

    //*******************************
    public void Click_Platform_m15()
    {
        // A LevelUpChange of -1 lays a tile stepping down one level, and +1 one stepping up.
        AddPlatform(Platform_m15_Prefab, 0, -1, eType_Platform_m15);
    }
    public void Click_Platform15()
    {
        AddPlatform(Platform_15_Prefab, 0, 1, eType_Platform15);
    }
    public void Click_Platform0()
    {
        AddPlatform(Platform_0_Prefab, 0, 0, eType_Platform0);
    }
    public void Click_Platform0_Sand()
    {
        AddPlatform(Platform_0_Sand_Prefab, 0, 0, eType_Platform_0_Sand);
    }

    public void Click_Thunder()
    {
        // The checks are independent, but the text can equal at most one value, so at most one
        // prefab is instantiated.
        if (spText_ThunderLevel.Text == "1")
        {
            InstantiateToPositioning(Thunder_1_Prefab, eType_Thunder_1);
        }
        if (spText_ThunderLevel.Text == "2")
        {
            InstantiateToPositioning(Thunder_2_Prefab, eType_Thunder_2);
        }
        if (spText_ThunderLevel.Text == "3")
        {
            InstantiateToPositioning(Thunder_3_Prefab, eType_Thunder_3);
        }
        if (spText_ThunderLevel.Text == "4")
        {
            InstantiateToPositioning(Thunder_4_Prefab, eType_Thunder_4);
        }
        if (spText_ThunderLevel.Text == "5")
        {
            InstantiateToPositioning(Thunder_5_Prefab, eType_Thunder_5);
        }
    }

    public void Click_Tsunami()
    {
        if (spText_TsunamiLevel.Text == "1")
        {
            InstantiateToPositioning(Tsunami_1_Prefab, eType_Tsunami_1);
        }
        if (spText_TsunamiLevel.Text == "2")
        {
            InstantiateToPositioning(Tsunami_2_Prefab, eType_Tsunami_2);
        }
        if (spText_TsunamiLevel.Text == "3")
        {
            InstantiateToPositioning(Tsunami_3_Prefab, eType_Tsunami_3);
        }
        if (spText_TsunamiLevel.Text == "4")
        {
            InstantiateToPositioning(Tsunami_4_Prefab, eType_Tsunami_4);
        }
        if (spText_TsunamiLevel.Text == "5")
        {
            InstantiateToPositioning(Tsunami_5_Prefab, eType_Tsunami_5);
        }
    }
    public void Click_Meteor()
    {
        if (spText_MeteorLevel.Text == "1")
        {
            InstantiateToPositioning(Meteor_1_Prefab, eType_Meteor_1);
        }
        if (spText_MeteorLevel.Text == "2")
        {
            InstantiateToPositioning(Meteor_2_Prefab, eType_Meteor_2);
        }
        if (spText_MeteorLevel.Text == "3")
        {
            InstantiateToPositioning(Meteor_3_Prefab, eType_Meteor_3);
        }
        if (spText_MeteorLevel.Text == "4")
        {
            InstantiateToPositioning(Meteor_4_Prefab, eType_Meteor_4);
        }
        if (spText_MeteorLevel.Text == "5")
        {
            InstantiateToPositioning(Meteor_5_Prefab, eType_Meteor_5);
        }
    }
    public void Click_StoneFragment()
    {
        InstantiateToPositioning(StoneFragment_Prefab, eType_StoneFragment);
    }

    public void Click_RandomBonusItem()
    {
        InstantiateToPositioning(RandomBonusItem_Prefab, eType_RandomBonusItem);
    }

    /// <summary>
    /// The first press lays a right border and enters hole mode. Every press moves the cursor 2
    /// units right, leaving a gap with no tile. For example, with the cursor at 10 and a border 1
    /// unit wide, two presses leave the cursor at 15.
    /// </summary>
    public void Click_Hole()
    {
        if (!inHole)
        {
            AddPlatform(Platform_0_RightBorder_Prefab, 0, 0, eType_Platform_0_RightBorder);
            inHole = true;
        }
        // TotalWidth is not updated here, so a gap only counts once a tile is laid after it.
        CursorX += 2;
        CursorXSphere.transform.position = new Vector3(CursorX, -3.5f, 0);
    }

    /// <summary>
    /// Lays a tile with its left edge at CursorX, then moves the cursor to its right edge. The
    /// width comes from the mesh's local bounds, on the object itself or else on a child. For
    /// example, a cursor at 4 and a width of 6 put the tile's centre at 7 and move the cursor to
    /// 10.
    /// </summary>
    private void AddPlatform(GameObject go_Prefab, int Layer, int LevelUpChange, string eType)
    {
        Camera.mainCamera.GetComponent<EditorcameraControl>().automatic = true;
        if (inHole)
        {
            // inHole is cleared before the recursive call, so the left border is laid once and the
            // recursion stops there.
            inHole = false;
            AddPlatform(Platform_0_LeftBorder_Prefab, 0, 0, eType_Platform_0_LeftBorder);
        }

        // A rising tile raises LevelY before it is placed, so it sits at the new level. A falling
        // tile lowers LevelY only afterwards, so it sits at the old one. From LevelY 0,
        // Platform_15 gives y 2.089 - 15.3699 - 0.3 = -13.5809. From LevelY 1, Platform_m15 gives
        // the same y and leaves LevelY at 0.
        if (LevelUpChange == 1)
        {
            LevelY += LevelUpChange;
        }


        GameObject goNewPlatform = Instantiate(go_Prefab) as GameObject;

        goNewPlatform.transform.parent = pRootTransform;
        MeshFilter mf = goNewPlatform.GetComponent<MeshFilter>();
        if (mf == null)
        {
            mf = goNewPlatform.GetComponentInChildren<MeshFilter>();
        }

        float platformWidth = mf.mesh.bounds.size.x;
        float TilePosition = CursorX + platformWidth * 0.5f;

        goNewPlatform.transform.localPosition = Vector3.right * (TilePosition) + Vector3.up * LevelY * LevelUpHeight + Vector3.up * LevelUpYOffset;
        // Any sloped tile is dropped 0.3 below the flat tile height for its level.
        if (LevelUpChange != 0)
        {
            goNewPlatform.transform.localPosition -= (Vector3.up * 0.3f);
        }

        if (LevelUpChange != 1)
        {
            LevelY += LevelUpChange;
        }
        // Records the level after the change, which is the level the next tile continues from.
        // This is what D and Open restore LevelY from.
        DictPlatformsLevelY.Add(goNewPlatform, LevelY);
        AddElement(new Vector2(goNewPlatform.transform.localPosition.x, goNewPlatform.transform.localPosition.y), eType, goNewPlatform);

        // The right edge of this tile becomes the start of the next one and the pattern's total
        // width.
        CursorX = TilePosition + platformWidth * 0.5f;

        mCurrentPattern.TotalWidth = CursorX;
        CursorXSphere.transform.position = new Vector3(CursorX, -3.5f, 0);
    }

    private void LoadPattern(cPattern cp)
    {
        foreach (cPatternElement cPE in cp.PatternElements)
        {
            // Each element's prefab is loaded by its type string and placed at its stored position
            // with z 0. The objects are not parented to the pattern root.
            GameObject goElementInstantiated = Instantiate(Resources.Load(cPE.Type), new Vector3(cPE.LocalPosition.x, cPE.LocalPosition.y, 0), Quaternion.identity) as GameObject;
            if (cPE.Type == eType_Platform0 || cPE.Type == eType_Platform_m15 || cPE.Type == eType_Platform15 || cPE.Type == eType_Platform_0_LeftBorder || cPE.Type == eType_Platform_0_RightBorder || cPE.Type == eType_Platform_0_Sand || cPE.Type == eType_WaterPit || cPE.Type == eType_SpikeDownPlatform)
            {
                FloorPlatformsList.Add(goElementInstantiated);
                // Floor tiles are registered with their saved level so LevelY can be restored from
                // the rightmost tile.
                DictPlatformsLevelY.Add(goElementInstantiated, cPE.mLevelY);

            }
            else
            {
                // Non-floor elements are pushed 0.15 toward the camera to the same z = -0.15 used
                // while positioning, keeping them in front of the floor.
                goElementInstantiated.transform.Translate(Vector3.forward * -0.15f, Space.World);
            }
            LinkGOElement(goElementInstantiated, cPE);

        }
        // Sorted after all objects exist, then the cursor is set to the right edge of the
        // rightmost tile so new tiles continue the run.
        OrderFloorPlatformsList();
        SetCursorXPositionAtEnd();
    }


    /// <summary>
    /// Places the cursor half a mesh width right of the rightmost tile's world centre, which is its
    /// right edge. The list must not be empty, or the index throws.
    /// </summary>
    private void SetCursorXPositionAtEnd()
    {
        OrderFloorPlatformsList();
        GameObject lastPlatform = FloorPlatformsList[FloorPlatformsList.Count - 1];
        float x0 = lastPlatform.transform.position.x;
        MeshFilter mf = lastPlatform.GetComponent<MeshFilter>();
        if (mf == null)
        {
            mf = lastPlatform.GetComponentInChildren<MeshFilter>();
        }
        float platformWidth = mf.mesh.bounds.size.x;
        CursorX = x0 + platformWidth * 0.5f;
        CursorXSphere.transform.position = new Vector3(CursorX, -3.5f, 0);
    }

    private void OrderFloorPlatformsList()
    {
        // Sorted by world-space x of each tile's centre. The last entry is the tile that the
        // cursor, D deletion and LevelY restoration all work from.
        FloorPlatformsList.Sort(delegate(GameObject x, GameObject y)
        {
            return x.transform.position.x.CompareTo(y.transform.position.x);
        });
    }
    //*******************************
}
