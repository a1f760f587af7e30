/*
 * Runs the options screen, which has three rows: music volume, sound effects volume and a language
 * code. Each row's back and forward arrows change its value. Volumes live in the JalleTix_Manager
 * singleton, which saves them to PlayerPrefs. Update rewrites the three row labels every frame
 * from those volumes and the local language index. Left and right input on a row clicks that row's
 * arrow button through the manager.
 */
using UnityEngine;
using System.Collections.Generic;

//Este script debe afectar:
/*
 *  MusicVolume: Truncar el XXX a XX
 *  MusicVolume_ARROW_1 (restar 10)
 *  MusicVolume_ARROW_2 (sumar 10)
 *  SndVolume: Truncar el XXX a XX
 *  SndVolume_ARROW_1 (restar 10)
 *  SndVolume_ARROW_2 (sumar 10)
 *  Language: Reemplazar el XXX el texto indicado
 *  Language_ARROW_2 (pasar atras de la lista)
 *  Language_ARROW_2 (pasar adelante de la lista)
 *  BackButton
 *  ToggleEffect hace parpadear cuando sea pulsado
 */

public class Menu_Options_Control : MonoBehaviour
{

    public List<UIButton> Buttons;
    /// <summary>
    /// Arrow buttons come in back/forward pairs per row: index 2*row is back and 2*row+1 is
    /// forward. Rows 0 to 2 therefore need six entries.
    /// </summary>
    public List<UIButton> ArrowButtons;
    int currentOverButton;
    /// <summary>
    /// Index into Languages; Start sets it to 0 ("es") each time the screen opens.
    /// </summary>
    int selectedLanguage;

    List<string> Languages;

    void Awake()
    {
        Languages = new List<string>();
        Languages.Add("es");
        Languages.Add("en");
        Languages.Add("fr");
        Languages.Add("it");
        Languages.Add("ge");

    }

    // Use this for initialization
    void Start()
    {
        currentOverButton = 0;
        selectedLanguage = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Volumes between 0 and 1 are shown as whole tenths: 0.8 becomes "8" and 1.0 becomes "10".
        // Buttons must hold at least three entries, because rows 0 to 2 are written here.
        Buttons[0].Text = Mathf.RoundToInt(10.0f *
                            JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround)).ToString();

        Buttons[1].Text = Mathf.RoundToInt(10.0f *
                            JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX)).ToString();

        Buttons[2].Text = Languages[selectedLanguage];
    }

    public void ButtonsLineUp()
    {
        NormalizeAll();
        currentOverButton++;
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

    public void ButtonsLineLeft()
    {
        // Only rows 0 to 2 have arrows; on any other row, left input does nothing. On row 1 this
        // clicks ArrowButtons[2].
        if (currentOverButton <= 2 && currentOverButton >= 0)
        {
            JalleTix_Manager.Instance.DoUIButton_Click(ArrowButtons[currentOverButton * 2]); // Estoy asumiendo un índice mod 2 para Back y mod 1 para forward... pero no hay ningun control en define_content
        }

    }

    public void ButtonsLineRight()
    {
        if (currentOverButton <= 2 && currentOverButton >= 0)
        {
            // Clicks the forward arrow of the row: row 1 clicks ArrowButtons[3]. DoUIButton_Click
            // fires the button and disables it for 0.4 s plus its delay.
            JalleTix_Manager.Instance.DoUIButton_Click(ArrowButtons[currentOverButton * 2 + 1]); // Estoy asumiendo un índice mod 2 para Back y mod 1 para forward... pero no hay ningun control en define_content
        }

    }

    public void NormalizeAll()
    {
        foreach (UIButton mButton in Buttons)
        {
            mButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
    }

    #region Buttons
    public void MV_Back()
    {
        float aux = JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround);
        // Steps down by 0.1 and floors at 0: 0.05 gives -0.05, so 0 is stored instead.
        // SetAudioVolume also saves the value to PlayerPrefs.
        aux -= 0.1f;
        if (aux >= 0)
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround, aux);

        }
        else
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround, 0);
        }

    }
    public void MV_Next()
    {
        float aux = JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround);
        // Steps up by 0.1 and caps at 1.0: 0.95 gives 1.05, so 1.0 is stored instead.
        aux += 0.1f;
        if (aux <= 1.0f)
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround, aux);

        }
        else
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.MusicBackGround, 1.0f);
        }

    }
    public void SV_Back()
    {
        float aux = JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX);
        // Same floor-at-0 rule as MV_Back, applied to the SoundFX layer.
        aux -= 0.1f;
        if (aux >= 0)
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX, aux);

        }
        else
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX, 0);
        }

    }
    public void SV_Next()
    {
        float aux = JalleTix_Manager.Instance.GetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX);
        // Same cap-at-1 rule as MV_Next, applied to the SoundFX layer.
        aux += 0.1f;
        if (aux <= 1.0f)
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX, aux);

        }
        else
        {
            JalleTix_Manager.Instance.SetAudioVolume(JalleTix_Manager.AudioLayers.SoundFX, 1.0f);
        }
    }
    public void L_Back()
    {
        selectedLanguage--;
        // Wraps around: going back from 0 ("es") lands on the last code, "ge".
        if (selectedLanguage < 0)
        {
            selectedLanguage = Languages.Count - 1;
        }

    }
    public void L_Next()
    {
        selectedLanguage++;
        // Wraps from the last code back to index 0.
        if (selectedLanguage >= Languages.Count)
        {
            selectedLanguage = 0;
        }
    }

    public void Back()
    {
        // Returns to the main menu. Volume changes were already saved at each step by
        // SetAudioVolume.
        Application.LoadLevel("MainMenu");
    }
    #endregion

}
