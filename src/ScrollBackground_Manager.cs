/*
 * Builds a queue of background prefab instances through the AddBackground_ methods and feeds them
 * in batches into a UIScrollList. FillNext clears the list and moves queued backgrounds into it up
 * to and including the second one tagged BG_Gravel or BG_Tower. While Active is on, Update drives
 * the scroll position from the slider BAR each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollBackground_Manager : MonoBehaviour
{

  public UIScrollList ScrollList;
  private List<GameObject> Backgrounds;

  public GameObject Gravel;
  public GameObject Gravel_Desert;
  public GameObject Desert;
  public GameObject Desert_Outskirt;
  public GameObject Outskirt;
  public GameObject Outskirt_Tower;
  public GameObject Tower;
  public GameObject Tower_Outskirt;
  public GameObject Outskirt_Desert;
  public GameObject Desert_Gravel;
  public float currentScrollPos;

  public HeroMovement PlayerMov;
  private bool Move;

  public float initialScrollOffset;

  public UISlider BAR;

  void Awake()
  {
    Backgrounds = new List<GameObject>();
  }

  void Start()
  {
    ScrollList.ScrollPosition = initialScrollOffset;
  }

  void Update()
  {
    if (Move)
    {
      // Once Active is called, the slider value replaces the initial offset set in Start.
      ScrollList.ScrollPosition = BAR.Value;
    }
  }

  public void AddBackground_Gravel()
  {
    GameObject Background = (GameObject)Instantiate(Gravel);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Gravel_Desert()
  {
    GameObject Background = (GameObject)Instantiate(Gravel_Desert);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Desert()
  {
    GameObject Background = (GameObject)Instantiate(Desert);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Desert_Outskirt()
  {
    GameObject Background = (GameObject)Instantiate(Desert_Outskirt);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Outskirt()
  {
    GameObject Background = (GameObject)Instantiate(Outskirt);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Outskirt_Tower()
  {
    GameObject Background = (GameObject)Instantiate(Outskirt_Tower);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Tower()
  {
    GameObject Background = (GameObject)Instantiate(Tower);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Tower_Outskirt()
  {
    GameObject Background = (GameObject)Instantiate(Tower_Outskirt);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Outskirt_Desert()
  {
    GameObject Background = (GameObject)Instantiate(Outskirt_Desert);
    Backgrounds.Add(Background);
  }
  public void AddBackground_Desert_Gravel()
  {
    GameObject Background = (GameObject)Instantiate(Desert_Gravel);
    Backgrounds.Add(Background);
  }


  public void FillNext()
  {
    int GravelCounter = 0;
    int TowerCounter = 0;
    int i = 0;
    ScrollList.ClearList(false);
    foreach (GameObject BG in Backgrounds)
    {
      ScrollList.AddItem(BG);
      if (BG.tag == "BG_Gravel")
      {
        GravelCounter++;
      }
      if (BG.tag == "BG_Tower")
      {
        TowerCounter++;
      }
      if (TowerCounter + GravelCounter == 2)
      {
        break;
      }
      i++;
    }
    // RemoveRange(0, i) leaves the background that stopped the loop at the front of the queue, so
    // it also opens the next batch; if no stop is reached, i equals the count and the whole queue
    // is emptied. For example, with the queue Gravel, Desert, Tower, Outskirt, the loop stops at
    // Tower with i = 2, Gravel and Desert are removed, and Tower starts the next fill.
    Backgrounds.RemoveRange(0, i);
  }

  public void Active()
  {
    Move = true;
  }
  public void Unactive()
  {
    Move = false;
  }
}
