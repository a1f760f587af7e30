using UnityEngine;

public class MenuPauseLauncher : MonoBehaviour
{
    public GameObject Fader;
    public Transform ButtonsRoot;

    public JALTELIOAudioPlayOnAwake MusicBG;
    bool isactivated;
    UIButton btt;
    // Use this for initialization
    void Start()
    {
        GameObject _mPersistent = GameObject.Find("Menus_Persistent");
        if (_mPersistent)
        {
            Destroy(_mPersistent);
        }
        isactivated = false;

        
        Invoke("AcivatePauseBtt", 2.0f);
    }

    void AcivatePauseBtt()
    {
        isactivated = true;
    }
    // Update is called once per frame
    void Update()
    {
        
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           
            ShowMenu();
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if(focus == false)
        {
            Time.timeScale = 0.0f; // Para que deje de ejecutar el fixed update
            ButtonsRoot.localPosition = Vector3.zero;
            Fader.SetActiveRecursively(false);
            JalleTix_Manager.Instance.ShowPauseMenu = true;
            MusicBG.sndPause();
            
            
        }
    }

    void OnApplicationPause(bool pause)
    {
        ShowMenu();
    }

    public void ShowMenu()
    {
        Debug.Log("ShowMenu");
        if (isactivated)
        {
            JalleTix_Manager.Instance.mHeroControl.HM.DeactivateJump();

            JalleTix_Manager.Instance.mHeroControl.HM.jump.canDoubleJump = false; //  DoubleJump is set to false when game is paused (and resumed) to avoid jump on less touch

            Time.timeScale = 0.0f; // Para que deje de ejecutar el fixed update
            ButtonsRoot.localPosition = Vector3.zero;
            JalleTix_Manager.Instance.ShowPauseMenu = true;
            Fader.SetActiveRecursively(false);

            JalleTix_Manager.Instance.AntiJumpResumeActive = true;

            MusicBG.sndPause();
        }
    }

}
