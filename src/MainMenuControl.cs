/*
 * Drives the main menu. A highlight index steps over the Buttons list, and the stored last score
 * is shown. Play and Play Bonus write the chosen game mode into the JalleTix_Manager singleton,
 * then load the LoadingPRE scene. ButtonsLineUp and ButtonsLineDown share currentOverButton, and
 * each one resets every button to NORMAL before marking one as OVER.
 */
using UnityEngine;
using System.Collections.Generic;

//Este script debe afectar:
/*
 *  PlayButton
 *  PlayBonusButton
 *  ExtraButton
 *  StoreButton
 *  MoreGamesButton
 *  LeaderBoardsButton
 */

public class MainMenuControl : MonoBehaviour
{

    public List<UIButton> Buttons;
    /// <summary>
    /// Index into Buttons of the highlighted entry. Start sets it to 0 without highlighting
    /// anything, so the first ButtonsLineUp highlights index 1.
    /// </summary>
    int currentOverButton;

    public SpriteText LastScore;

    // Use this for initialization
    void Start()
    {
        currentOverButton = 0;
        // Reads the saved score under "mLastScore"; with nothing saved the label reads "Last
        // Score: 0".
        LastScore.Text = "Last Score: " + PlayerPrefs.GetInt("mLastScore", 0).ToString();


    }

    // Update is called once per frame
    void Update()
    {

        
    }

    public void ButtonsLineUp()
    {
        NormalizeAll();
        currentOverButton++;
        // At the end of the list the index is clamped to the last entry, and that button is
        // highlighted again without its over sound. With 3 buttons at index 2, the next call stays
        // at 2. Buttons must hold at least one entry.
        if (currentOverButton >= Buttons.Count)
        {
            currentOverButton = Buttons.Count - 1;
            Buttons[currentOverButton].SetControlState(UIButton.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton.CONTROL_STATE.OVER);
            if (Buttons[currentOverButton].soundOnOver != null)
            {
                Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
            }
        }
    }

    public void ButtonsLineDown()
    {
        NormalizeAll();
        currentOverButton--;
        if (currentOverButton < 0)
        {
            currentOverButton = 0;
            Buttons[currentOverButton].SetControlState(UIButton.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton.CONTROL_STATE.OVER);
            if (Buttons[currentOverButton].soundOnOver != null)
            {
                Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
            }
        }
    }

    public void NormalizeAll()
    {
        foreach (UIButton mButton in Buttons)
        {
            mButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
    }

    public void Play_Button()
    {
		// The mode is set on the manager before the load, so it is already there when LoadingPRE
		// starts.
		JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Classic;
		Application.LoadLevel("LoadingPRE");
    }

    public void PlayBonus_Button()
    {
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
        Application.LoadLevel("LoadingPRE");
    }

    public void Extra_Button()
    {
    }


    public void Store_Button()
    {

    }

    public void MoreGames_Button()
    {

    }

    public void LeaderBoards_Button()
    {
    }
}
