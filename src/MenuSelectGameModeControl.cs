/*
 * Runs the game mode screen. Navigation over Buttons uses a clamped highlight index. The two mode
 * buttons write Classic or Bonus into CurrentGameMode on the JalleTix_Manager singleton, then load
 * the Menu_SelectCharacter scene.
 */
using UnityEngine;
using System.Collections.Generic;

//Este script debe afectar:
/*
 *  Mode1Btt
 *  Mode2Btt
 *  ModeBackBtn
 *  ModeForwardBtn
 */

public class MenuSelectGameModeControl : MonoBehaviour
{

    public List<UIButton> Buttons;

    /// <summary>
    /// Starts at 0 without a highlighted button, so the first ButtonsLineUp lands on index 1.
    /// </summary>
    int currentOverButton;
    // Use this for initialization
    void Start()
    {
        currentOverButton = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonsLineUp()
    {
        NormalizeAll();
        currentOverButton++;
        // Clamps at the last button and highlights it again without sound; Buttons must not be
        // empty.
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
        // Below 0 the index is held at 0, and the first button is highlighted again without sound.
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


    public void Mode1_Button()
    {
        // Mode1 maps to Classic and Mode2 to Bonus. The value is stored on the manager before the
        // scene load.
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Classic;
        Application.LoadLevel("Menu_SelectCharacter");
    }

    public void Mode2_Button()
    {
        JalleTix_Manager.Instance.CurrentGameMode = JalleTix_Manager.GameModes.Bonus;
        Application.LoadLevel("Menu_SelectCharacter");
    }
}
