using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using UnityEngine.SocialPlatforms;



public class JalleTix_Manager : MonoBehaviour
{
    public enum CharactersTypes : int
    {
        None = 0,
        Pepe,
        Panzeroti,
        Piripi,
        Count
    }
    public enum GameModes : int
    {
        Classic = 0,
        Bonus
    }
    public string GameName;                 //No se usa para nada, pero está bien para guardar
    public string GameVersion;
    public string lastIDForEditorTest;              //Se utiliza para hacer volver directamente al editor despues de haber serializado un patrón testeado
    public bool isTestFromEditor;                   //Usar este flag para chequear en el arranque de PRE si estamos testeando directamente desde editor.
    public float PlayerPosY;                      //Utilizado para saber la pos exacta del player para seguir testeando directamente 
    public bool loadSceneImmediatlyFromTested;      //Publica esta variable para forzar em editor a que se siga cargando la escena siguiente despues de PRE, para poder visualizar el patrón testeado.
    public bool isTestFromEditorByLevel;            //Publica esta variable para forzar en editor, con el nivel siguiente para chequear
    public int isTestFromEditorByLevel_levelToTest; //Se especifica en que nivel se quiere cargar
    public bool showTutorial;


    public bool showed_TutoScore;
    public bool showed_TutoObstacle;
    public bool showed_TutoTower;
    public bool showed_TutoStone;

    public GameObject FBPopUp_Screen;

    public Vector3 PlayerPos;
    public Vector3 PlayerVelocity;
    public JALTELIOLocalization Localization;
    public bool GoFromAtoB;

    public HeroControl mHeroControl;


    public bool SndFXEnabled;
    public bool MusicEnabled;
    public GameModes CurrentGameMode;
    public enum AudioLayers : int
    {
        MusicBackGround = 0,
        SoundFX,
        Count
    };
    private List<float> AudioVolumes;

    public int CurrentLevel;

    public bool ShowPauseMenu;
    public bool showGPowersIcon;

    //Jugadores
    public List<PlayerClass> mPlayers;

    //Estadísticas de Juego, guardadas
    public int Statistics_GamesPlayed;
    public int Statistics_SecondsPlayed;
    public int Statistics_SecondsBonusPlayed;
    public int Statistics_LocalBestScore;
    public int Statistics_DoubleJumpAllTimeCount;

    //Achievement LOGROS
    public bool ArchiSurviveTsunami;
    public bool ArchiSurviveMeteor;
    public bool ArchiSurviveLighting;
    public bool ArchiBonus_LongJump;
    public bool ArchiBonus_ScoreBonus;
    public bool ArchiBonus_MultiplierBonus;
    public bool ArchiBonus_StoneFragment;
    public bool ArchiBonus_StoneMax;
    public bool ArchiBonus_Invulnerability;
    public bool Archi_UsedBonus;

    public bool AntiJumpResumeActive;
    public bool showingArchi;
    

    private void Awake()
    {
        Localization = GetComponent<JALTELIOLocalization>();
        
        //Inicial Players list
        mPlayers = new List<PlayerClass>();
        PlayerClass player1 = new PlayerClass("PrimeroTulio");
        mPlayers.Add(player1);

        //Game Mode is normal by default
        CurrentGameMode = GameModes.Classic;

        //pseudo CurrentLevel. It will be modified when LevelExit is valid in HeroControl
        CurrentLevel = -1;


        //Pause
        ShowPauseMenu = false;

        //Player dont stay with last pos and vel
        GoFromAtoB = false;


        //La idea es que los sonidos se manejen todos con el manager, entonces el script que lo ejecute le tiene que pasar el objeto a modificar y cual es el nivel de audio
        AudioVolumes = new List<float>();
        for (int i = 0; i < (int)AudioLayers.Count; i++)
        {
            //Valor por defecto
            AudioVolumes.Add(1.0f);

            //Obtención de los volúmenes que quedaron guardados
            AudioLayers Audio_Layer = (AudioLayers)i;
            if (PlayerPrefs.HasKey("AudioVolume_" + Audio_Layer.ToString()))
            {
                SetAudioVolume(Audio_Layer, PlayerPrefs.GetFloat("AudioVolume_" + Audio_Layer.ToString()));

            }
            else
            {
                //Volumen de default
                SetAudioVolume(Audio_Layer, 0.8f);

            }
        }

        //Desactivamos el GPower icon por si quedo activado desde la ultima vez
        showGPowersIcon = false;

        //Todos los flags que dependen del uso (globales) tienen que ser inicializados aqui!!!!!

        //Obtenemos la config anterior de Sonidos
        SndFXEnabled = PlayerPrefs.GetInt("pSndFXEnabled", 1) == 1;
        MusicEnabled = PlayerPrefs.GetInt("pMusicEnabled", 1) == 1;

        //Sólo si el jugador no cerró previamente el tutorial lo mostramos
        showTutorial = false;
        int TutoShowed = PlayerPrefs.GetInt("tutoCount", 0);
        if (TutoShowed < 2)
        {
            //Es el primer juego del jugador, le mostramos el tutorial
            showTutorial = true;
        }

        if (CurrentGameMode == GameModes.Bonus)
            showTutorial = false;


        showed_TutoScore = false;
        showed_TutoObstacle = false;
        showed_TutoTower = false;


        //Achievement DATA
        ArchiSurviveTsunami = false;
        ArchiSurviveMeteor = false;
        ArchiSurviveLighting = false;
    }

    public bool isBonusModeBought()
    {
        int BonusModeBought = PlayerPrefs.GetInt("mBonusModeBought", 0);
        return (true);
    }


    //Responder a la compra del BonusMode
    public void BuyBonus()
    {
        MelviFen_BuyItem_BonusMode(); //Utilizamos esto para todos los paises... no queda otra por cuestiones de tiempo.
    }


    //Use this for initialization
    void Start()
    {

    }

    private static JalleTix_Manager mInstance = null;
    // Our Singleton
    public static JalleTix_Manager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Search for existing instance
                mInstance = (JalleTix_Manager)FindObjectOfType(typeof(JalleTix_Manager));

                // Create new instance if one doesn't already exist
                if (mInstance == null)
                {
                    // Need to create a new GameObject to attach the singleton to
                    GameObject managerObject = (GameObject)Instantiate(Resources.Load("JalleTixManager_Prefab"));
                    mInstance = managerObject.GetComponent<JalleTix_Manager>();
                }
            }
            // Return the instance
            return mInstance;
        }
    }

    public void ProcessMasterVolume(AudioSource asource, AudioLayers AL, float Vol)
    {

        AudioVolumes[(int)AL] = Mathf.Clamp01(AudioVolumes[(int)AL]);


        asource.volume = Vol * AudioVolumes[(int)AL];

    }

    #region "BUTTONS"
    //Para simular el efecto y retraso de los botones



    public void DoUIButton_Click(UIButton mbtt)
    {

        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = mbtt.whenToInvoke;
        mbtt.OnInput(ptr);
        mbtt.SetControlState(UIButton.CONTROL_STATE.DISABLED);

        StartCoroutine(Time_ToEnableButton(mbtt)); //<--- UIButton
    }

    IEnumerator Time_ToEnableButton(UIButton mbtt)
    {
        yield return new WaitForSeconds(0.4f + mbtt.delay);
        if (mbtt)
        {
            mbtt.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
    }

    public void DoUIButton3D_Click(UIButton3D mbtt)
    {

        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = mbtt.whenToInvoke;
        mbtt.OnInput(ptr);

        StartCoroutine(Time_ToEnableButton3D(mbtt));
    }

    IEnumerator Time_ToEnableButton3D(UIButton3D mbtt)
    {
        yield return new WaitForSeconds(0.4f + mbtt.delay);
        if (mbtt)
        {
        }
    }
    #endregion

    #region "AUDIO MANAGER"
    public void SetAudioVolume(AudioLayers AL, float volume)
    {
        AudioVolumes[(int)AL] = volume;
        PlayerPrefs.SetFloat("AudioVolume_" + AL.ToString(), volume);
    }
    public float GetAudioVolume(AudioLayers AL)
    {
        return AudioVolumes[(int)AL];
    }
    #endregion

    #region "PATTERNS DATA SYSTEM"
    //El PatternID se compone con un string de al menos 2 caracteres: Si es de un solo No se convierte a "0n"
    //Las extensiones de archivos se agregan internamente para no complicarle la vida al que llama
    public void SerializeToXML(cPattern mPattern, string sID)
    {
        if (sID.Length == 1)
        {
            sID = "0" + sID;
        }

        //sID tiene que tener asginado un ID valido
        string filePath = GetSaveDirectory() + sID + ".txt"; 
        

        Debug.Log("Intentando serializar: " + filePath);

        XmlSerializer serializer = new XmlSerializer(typeof(cPattern));
        TextWriter tw = new StreamWriter(filePath);
        serializer.Serialize(tw, mPattern);
        tw.Close();
    }
    //El PatternID se compone con un string de al menos 2 caracteres: Si es de un solo No se convierte a "0n"
    //Las extensiones de archivos se agregan internamente para no complicarle la vida al que llama
    public cPattern DeserializeFromXML(string sID)
    {
        if (sID.Length < 2)
        {
            sID = "0" + sID;
        }

        string Dir_ID = GetSaveDirectory() + sID + ".txt";
        XmlSerializer serializer = new XmlSerializer(typeof(cPattern));
        TextReader tr = new StreamReader(Dir_ID);
        cPattern cPtr = (cPattern)serializer.Deserialize(tr);
        tr.Close();

        if (cPtr.IncludeInABSegment == false && cPtr.IncludeInBASegment == false)
        {
            cPtr.IncludeInABSegment = true;
        }
        if (cPtr.IncludeInBonus == false && cPtr.IncludeInClassic == false)
        {
            cPtr.IncludeInClassic = true;
        }
        return (cPtr);
    }

    public cPattern DeserializeFromXMLFromResources(string sID)
    {
        if (sID.Length < 2)
        {
            sID = "0" + sID;
        }

        TextAsset txtAsset = Resources.Load(sID) as TextAsset;
        if (txtAsset == null) // No existe el pattern en resources?
        {
            return (null);
        }

        XmlSerializer serializer = new XmlSerializer(typeof(cPattern));
        TextReader tr = new StringReader(txtAsset.text);
        cPattern cPtr = (cPattern)serializer.Deserialize(tr);
        if (cPtr == null)
        {
            Debug.LogError("Pattern ID from Resources: " + sID + " could not be deserialized.");
        }

        return (cPtr);
    }



    public string GetSaveDirectory()
    {
        if (Directory.Exists("Patterns/") == false)
        {
            Directory.CreateDirectory("Patterns/");
        }
        return ("Patterns/");
    }
    #endregion

    #region "LOGROS"
    public void ShowAchievementMessage(string msn)
    {
        GameObject FX_Achievement_unlocked = (GameObject)GameObject.Instantiate(Resources.Load("UnlockArchivementMsn"));
        FX_Achievement_unlocked.transform.parent = Camera.mainCamera.transform;
        FX_Achievement_unlocked.GetComponentInChildren<SpriteText>().Text = msn;
        FX_Achievement_unlocked.transform.localPosition = new Vector3(0, -6.8f, 0.07f);

        FX_Achievement_unlocked.GetComponent<UnlockArchivementFX>().Show();
    }

    //Funcion para ejecutar logro, sounido y mostrar mensaje
    public void WinAchievement(IAchievement achievement, string msn)
    {
        JalleTix_SocialSystem.Instance.ReportAchievementToAll(achievement);
        ShowAchievementMessage(msn);
        Debug.Log("ALCANZADO LOGRO: " + achievement + " ");
    }

    public bool HasBeenUsedAllKindBonus()
    {
        return (ArchiBonus_LongJump && ArchiBonus_ScoreBonus && ArchiBonus_MultiplierBonus && ArchiBonus_StoneFragment && ArchiBonus_StoneMax && ArchiBonus_Invulnerability);
    }
    #endregion

    #region "MelviFen integración"
    public void MelviFen_ShowBulkyChannelButton()
    {
        Debug.Log("--> ShowBPIcon withd " + Screen.width);
        if (Screen.width == 1024) //Es un IPad
        {

        } else if (Screen.width == 960) //Es un IPhone4
        {

        }
    }

    public void MelviFen_HideBulkyChannelButton()
    {
    }


    //Callback MelviFen
    public void MelviFen_BuyItem_BonusMode()
    {
        
    }

    #endregion

    #region "FACEBOOK INTEGRACION"

    private void FBPOP_Connect()
    {
        JalleTix_SocialSystem.Instance.JALTELIOFacebook.DoLogin();
        PlayerPrefs.SetInt("FB_FirstRoot", 1);
        Destroy(FB_PopUp);
    }

    private void FBPOP_Back()
    {
        JalleTix_SocialSystem.Instance.JALTELIOFacebook.SetEnableByUser(false);
        Destroy(FB_PopUp);
    }

    GameObject FB_PopUp;
    
    public void ShowFacebook_preLoginPopUp(bool onScore)
    {
        if (FB_PopUp != null)
        {
            Destroy(FB_PopUp);
        }
        FB_PopUp = (GameObject)GameObject.Instantiate(Resources.Load("FacebookPopUp"));
        FB_PopUp.transform.parent = Camera.mainCamera.transform;
        FB_PopUp.transform.localPosition = Vector3.forward * 0.4126697f + Vector3.right * 7.007027E-05f;

        if (onScore)
        {
            FB_PopUp.transform.localScale = Vector3.one;
            FB_PopUp.transform.localPosition = Vector3.forward * 0.02057838f;

        }

        UIButton mBtt = FB_PopUp.transform.FindChild("BuyBtt").GetComponent<UIButton>();
        mBtt.scriptWithMethodToInvoke = this;
        mBtt.methodToInvoke = "FBPOP_Connect";

        UIButton backBtt = FB_PopUp.transform.FindChild("BackBtt").GetComponent<UIButton>();
        backBtt.scriptWithMethodToInvoke = this;
        backBtt.methodToInvoke = "FBPOP_Back";

    }
    #endregion
}
