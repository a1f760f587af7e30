/*
 * Handles the character selection screen. A highlight index steps over a list of 3D buttons. Each
 * SelectCharacter_ method stores a character type on the first player held by the JalleTix_Manager
 * singleton and loads the Menu_Select_Level scene. Up and Right both advance the index, and Down
 * and Left both move it back. All four clamp at the ends and reset every button to NORMAL before
 * highlighting one.
 */
using UnityEngine;
using System.Collections.Generic;

//Este script debe afectar:
/*
 *  CharacterImg
 *  CharacterBackBtn
 *  CharacterForwardBtn
 *  SelectBtt
 */

public class MenuSelectCharacterControl : MonoBehaviour
{

    public List<UIButton3D> Buttons;

    /// <summary>
    /// Shared by all four navigation methods. It starts at 0 with nothing highlighted until the
    /// first move.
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
        // Past the end the index stays on the last button, which is highlighted again without its
        // over sound. The list needs at least one button.
        if (currentOverButton >= Buttons.Count)
        {
            currentOverButton = Buttons.Count - 1;
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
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
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
            if (Buttons[currentOverButton].soundOnOver != null)
            {
                Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
            }
        }
    }

    /// <summary>
    /// Same steps as ButtonsLineUp, so horizontal and vertical input move through one linear order.
    /// </summary>
    public void ButtonsLineRight()
    {
        NormalizeAll();
        currentOverButton++;
        if (currentOverButton >= Buttons.Count)
        {
            currentOverButton = Buttons.Count - 1;
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
            if (Buttons[currentOverButton].soundOnOver != null)
            {
                Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
            }
        }
    }

    /// <summary>
    /// Same steps as ButtonsLineDown; at index 0 it stays on the first button and plays no sound.
    /// </summary>
    public void ButtonsLineLeft()
    {
        NormalizeAll();
        currentOverButton--;
        if (currentOverButton < 0)
        {
            currentOverButton = 0;
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
        }
        else
        {
            Buttons[currentOverButton].SetControlState(UIButton3D.CONTROL_STATE.OVER);
            if (Buttons[currentOverButton].soundOnOver != null)
            {
                Buttons[currentOverButton].soundOnOver.PlayOneShot(Buttons[currentOverButton].soundOnOver.clip);
            }
        }
    }


    public void NormalizeAll()
    {
        foreach (UIButton3D mButton in Buttons)
        {
            mButton.SetControlState(UIButton3D.CONTROL_STATE.NORMAL);
        }
    }

    public void SelectCharacter_1()
    {
        // mPlayers[0] is the single player the manager creates in Awake. The method numbers do not
        // follow the enum order: 1 sets Panzeroti, 2 sets Pepe and 3 sets Piripi.
        JalleTix_Manager.Instance.mPlayers[0].mCharacterType = JalleTix_Manager.CharactersTypes.Panzeroti;
        Application.LoadLevel("Menu_Select_Level");
    }

    public void SelectCharacter_2()
    {
        JalleTix_Manager.Instance.mPlayers[0].mCharacterType = JalleTix_Manager.CharactersTypes.Pepe;
        Application.LoadLevel("Menu_Select_Level");
    }

    public void SelectCharacter_3()
    {
        JalleTix_Manager.Instance.mPlayers[0].mCharacterType = JalleTix_Manager.CharactersTypes.Piripi;
        Application.LoadLevel("Menu_Select_Level");
    }
}
