/*
 * Closes the pause menu. It moves the buttons away, clears the manager's ShowPauseMenu flag, and
 * then either returns to the main menu or resumes play in two steps: half speed for 0.3 s of
 * scaled time, then full control in DoResume. Up and down navigation over Buttons uses a clamped
 * highlight index shared by both methods.
 */
using UnityEngine;
using System.Collections.Generic;

//Este script debe afectar:
/*
 *  Resume_Button
 *  Exit_Button
 */


public class MenuPauseControl : MonoBehaviour {

    public List<UIButton> Buttons;
    int currentOverButton;
    public Transform ButtonsRoot;
    public Camera_Control mC;
    public JALTELIOAudioPlayOnAwake MusicBG;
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
        // Clamped at the last button, which is highlighted again without sound; Buttons must not
        // be empty.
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

    public void Exit_Button()
    {
        // The menu is hidden by moving ButtonsRoot 100 units up rather than by disabling it.
        ButtonsRoot.position = Vector3.up * 100.0f;
        JalleTix_Manager.Instance.ShowPauseMenu = false;
        // Time.timeScale is global and survives a scene load. It is set back to 1 before leaving
        // so the main menu does not stay at the paused speed.
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }


    public void Resume_Button()
    {
        //Cuando cierro el menu de pausa sigue el celu sintiendo la gravedad
        Time.timeScale = 0.5f;
        JalleTix_Manager.Instance.ShowPauseMenu = false;
        ButtonsRoot.position = Vector3.up * 100.0f;
        MusicBG.sndPlay();

        // Invoke counts scaled time, so at timeScale 0.5 the 0.3 s delay lasts about 0.6 s of real
        // time before DoResume runs.
        Invoke("DoResume", 0.3f);
        
    }

    public void DoResume()
    {
        // Restores full speed and turns the hero's control, double jump and jump back on (pausing
        // turned them off), then clears AntiJumpResumeActive.
        Time.timeScale = 1f;
        JalleTix_Manager.Instance.mHeroControl.HM.canControl = true;
        JalleTix_Manager.Instance.mHeroControl.HM.jump.canDoubleJump = true;
        JalleTix_Manager.Instance.mHeroControl.HM.UnfreezeMove();
        JalleTix_Manager.Instance.mHeroControl.HM.AactivateJump();
        JalleTix_Manager.Instance.AntiJumpResumeActive = false;
    }
}
