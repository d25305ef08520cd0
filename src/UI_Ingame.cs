/*
 * Drives the in-game HUD and menus of a cannon level: it restores music and effect mute states
 * from PlayerPrefs at start, passes player button presses to the CannonScript on the object tagged
 * Cannoneers, and handles pausing, ammo selection and scene changes. Audio goes through three
 * AudioSource children of the main camera, index 0 for music and 1 and 2 for effects, and every
 * click sound plays on child 1. Leaving the level takes two steps: a button stores a
 * LoadSceneRequest in sceneReq and opens the confirmation panel, then Button_Agree_Quit calls
 * LoadScene, which sends restart events where they apply and starts an asynchronous load behind
 * the loading panel. Pause state lives in Time.timeScale, so every way out of a pause must set it
 * back to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class UI_Ingame : MonoBehaviour
{
    [Header("Components_Things")]
    public GameObject cannoneers;



    [Header("UI_World")]
    public GameObject Info_Panel;
    public GameObject Game_Panel;
    public GameObject Pause_Panel;
    public GameObject Really_Quit_Panel;
    public GameObject Result_Panel;
    public GameObject panel_Victory;
    public GameObject panel_No_Ball_Defeat;
    public GameObject panel_Civil_Death;
    public GameObject Loading_Panel;
    public Slider loading_Slider;
    public Text loading_Progress;
    public Text loading_Info_Text;
    public string[] loading_Infos;
    public RawImage loading_RawImage;
    public Sprite[] loading_Pages;
    public Text no_Ammo_Counter;
    public GameObject[] stars;
    
    /// <summary>
    /// Button_Pause sets it, and Button_Close and Button_Unpause clear it, alongside Time.timeScale
    /// going to 0 and back to 1.
    /// </summary>
    public bool pause;

    public GameObject options_Banner;
    /// <summary>
    /// Button_Options toggles it; Update grows the banner's vertical scale while it is true and
    /// shrinks it while it is false.
    /// </summary>
    public bool options_Banner_Open;
    /// <summary>
    /// Seconds since the last toggle, passed through Mathf.Clamp01 to become the banner's y scale;
    /// every toggle resets it to 0.
    /// </summary>
    public float options_Banner_Timer;
    public bool music_Off;
    public bool sound_Off;
    public GameObject UI_Music_Ban_Icon;
    public GameObject UI_Sound_Ban_Icon;
    public enum LoadSceneRequest
    {
        none, main_Menu, reload, next_Scene, market, maker, playOnline,
    }
    
    /// <summary>
    /// The navigation buttons set it before the confirmation panel appears, and LoadScene reads it;
    /// Button_Disagree_Quit and Button_Unpause reset it to none.
    /// </summary>
    public LoadSceneRequest sceneReq;



    [Header("Ammo")]
    public RawImage UI_Ammo_RawImage;
    public Texture[] UI_Ammo_Sprites;
    public Texture UI_Ammo_Locked_Sprite;
    /// <summary>
    /// One index is shared by UI_Ammo_Sprites, ammo_Lock_Status and the ball-type mapping in
    /// Set_Ammo, so these three must line up.
    /// </summary>
    public int ammo_No;
    /// <summary>
    /// A true entry lets Button_Next_Ammo step onto that index.
    /// </summary>
    public bool[] ammo_Lock_Status;
    public GameObject UI_Look_Button;
    public Sprite[] UI_Look_Button_Sprites;



    [Header("Other UI")]
    public Text UI_score, UI_high_Score;



    [Header("Sounds")]
    public AudioClip ButtonClick_Normal;
    public AudioClip ButtonClick_ChangeAmmo;
    public AudioClip ac_Win, ac_Loose;



    [Header("For Online Play Scene")]
    public Text level_Name_Text;


    private void Start()
    {
        cannoneers = GameObject.FindGameObjectWithTag("Cannoneers");

        // Resets the time scale in case the previous scene was left while paused.
        Time.timeScale = 1;

        // ses çıkışlarını ayarla
        // 0: müzük (source), 1: wp sesleri, 2: fx sesleri (list - tag = "sound_FX")
        Camera.main.transform.GetChild(0).gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Options_Music");
        // PlayerPrefs.GetFloat returns 0 for a missing key, so an option that was never saved
        // silences that source.
        Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Options_Voice");
        Camera.main.transform.GetChild(2).gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Options_Voice");


        // ingame options butonları
        // müzük
        if (PlayerPrefs.GetInt("Ingame_Music_Disabled") == 0)
        {
            // A missing key reads as 0, so music starts enabled; the ban icon, the source mute and
            // music_Off are always set together.
            UI_Music_Ban_Icon.SetActive(false);
            Camera.main.transform.GetChild(0).gameObject.GetComponent<AudioSource>().mute = false;
            music_Off = false;
        }
        else
        {
            UI_Music_Ban_Icon.SetActive(true);
            Camera.main.transform.GetChild(0).gameObject.GetComponent<AudioSource>().mute = true;
            music_Off = true;
        }

        // fx sesleri
        if (PlayerPrefs.GetInt("Ingame_Fx_Disabled") == 0)
        {
            // Both effect sources, children 1 and 2, share one mute setting, and that setting also
            // silences the button clicks played on child 1.
            UI_Sound_Ban_Icon.SetActive(false);
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().mute = false;
            Camera.main.transform.GetChild(2).gameObject.GetComponent<AudioSource>().mute = false;
            sound_Off = false;
        }
        else
        {
            UI_Sound_Ban_Icon.SetActive(true);
            Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().mute = true;
            Camera.main.transform.GetChild(2).gameObject.GetComponent<AudioSource>().mute = true;
            sound_Off = true;
        }
    }

    private void Update()
    {
        // Time.deltaTime is scaled, so the banner keeps its current size while the game is paused.
        if(options_Banner_Open)
        {
            options_Banner_Timer += Time.deltaTime;
            options_Banner.transform.localScale = new Vector3(1, Mathf.Clamp01(options_Banner_Timer), 1);
        }
        else
        {
            // While the banner is closed the timer keeps falling below 0, and the clamp holds the
            // scale at 0.
            options_Banner_Timer -= Time.deltaTime;
            options_Banner.transform.localScale = new Vector3(1, Mathf.Clamp01(options_Banner_Timer), 1);
        }
    }


    #region BUTTONS
    public void Button_Pause ()
    {
        pause = true;
        Game_Panel.SetActive(false);
        Pause_Panel.SetActive(true);

        // Stopping scaled time freezes physics and gameplay until Button_Close or Button_Unpause
        // sets it back to 1.
        Time.timeScale = 0;

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Options ()
    {

        // Because the timer resets to 0 here, opening grows the banner over one second, while
        // closing shrinks it to zero on the next frame.
        options_Banner_Timer = 0;
        options_Banner_Open = !options_Banner_Open;

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Music_On_Off (GameObject b)
    {
        // Flips the flag; child 0 of the pressed button is its ban icon and is shown while music
        // is off.
        this.music_Off = (music_Off == false);
        b.transform.GetChild(0).gameObject.SetActive(music_Off);

        Camera.main.transform.GetChild(0).gameObject.GetComponent<AudioSource>().mute = music_Off;


        // Stored as 1 or 0 so that Start restores the same state in the next scene.
        if(music_Off == true)
            PlayerPrefs.SetInt("Ingame_Music_Disabled", 1);
        else
            PlayerPrefs.SetInt("Ingame_Music_Disabled", 0);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Sound_On_Off (GameObject b)
    {
        this.sound_Off = (sound_Off == false);
        b.transform.GetChild(0).gameObject.SetActive(sound_Off);

        Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().mute = sound_Off;
        Camera.main.transform.GetChild(2).gameObject.GetComponent<AudioSource>().mute = sound_Off;


        if (sound_Off == true)
            PlayerPrefs.SetInt("Ingame_Fx_Disabled", 1);
        else
            PlayerPrefs.SetInt("Ingame_Fx_Disabled", 0);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Give_Fire_Order ()
    {
        // Only sets the CannonScript's give_Fire_Order flag; no code in this class clears it.
        cannoneers.GetComponent<CannonScript>().give_Fire_Order = true;

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Next_Ammo ()
    {
        // Moves forward only if a higher index exists and the next entry is true. For example,
        // with 10 sprites, ammo_No 2 and ammo_Lock_Status[3] true, ammo_No becomes 3; at 9, or
        // with a false entry, nothing happens and no sound plays.
        if (ammo_No < UI_Ammo_Sprites.Length - 1 && ammo_Lock_Status[ammo_No + 1] == true)
        {
            ammo_No++;

            Set_Ammo();
        }
    }

    public void Button_Previous_Ammo()
    {
        // Steps back and clamps at 0, without checking the lock table; at 0, Set_Ammo still runs
        // and replays the animation and sound.
        ammo_No--;
        if (ammo_No <= 0)
        {
            ammo_No = 0;
        }

        Set_Ammo();
    }

    public void Button_Look_Castle_And_Cannon (GameObject b)
    {
        // From castle it switches to cannon and shows sprite 0; from any other value it switches
        // to castle and shows sprite 1.
        if (cannoneers.GetComponent<CannonScript>().cam_Look_Point == CannonScript.CamLookPoint.castle)
        {
            b.GetComponent<Image>().sprite = UI_Look_Button_Sprites[0];
            cannoneers.GetComponent<CannonScript>().cam_Look_Point = CannonScript.CamLookPoint.cannon;
        }
        else
        {
            b.GetComponent<Image>().sprite = UI_Look_Button_Sprites[1];
            cannoneers.GetComponent<CannonScript>().cam_Look_Point = CannonScript.CamLookPoint.castle;
        }

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Close ()
    {
        pause = false;
        Game_Panel.SetActive(true);
        Pause_Panel.SetActive(false);

        Time.timeScale = 1;

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Main_Menu ()
    {
        sceneReq = LoadSceneRequest.main_Menu;
        // Only records the request and asks for confirmation; nothing loads until
        // Button_Agree_Quit is pressed.
        Really_Quit_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Market()
    {
        // LoadScene handles the market request by loading the Main Menu scene.
        sceneReq = LoadSceneRequest.market;
        Really_Quit_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Maker()
    {
        sceneReq = LoadSceneRequest.maker;
        Really_Quit_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
    }
    public void Button_PlayOnline (GameObject b)
    {
        // Reads the level key and index from two named Text children of the pressed entry and
        // stores them in StaticField's static fields, which stay set across the scene load.
        string key = b.transform.Find("Text_levelKey[SN]").GetComponent<Text>().text;
        string index = b.transform.Find("Text_levelIndex[SN]").GetComponent<Text>().text;

        StaticField.encodedLevelOnline = key;
        StaticField.encodedLevelOnlineIndex = index;

        sceneReq = LoadSceneRequest.playOnline;
        Really_Quit_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Reload ()
    {
        sceneReq = LoadSceneRequest.reload;
        Really_Quit_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Unpause ()
    {
        // Also clears any pending request, which Button_Close does not do.
        sceneReq = LoadSceneRequest.none;

        pause = false;
        Pause_Panel.SetActive(false);
        Game_Panel.SetActive(true);

        Time.timeScale = 1;

        PlayAudio_FX(ButtonClick_Normal);
    }

    public void Button_Agree_Quit ()
    {
        Loading_Panel.SetActive(true);

        PlayAudio_FX(ButtonClick_Normal);
        // LoadScene acts on the sceneReq that was set by the button that opened the confirmation
        // panel.
        LoadScene();
    }

    public void Button_Disagree_Quit ()
    {
        Really_Quit_Panel.SetActive(false);
        sceneReq = LoadSceneRequest.none;

        PlayAudio_FX(ButtonClick_Normal);
    }
    #endregion

    #region BUTTON LINKS
    public void Button_Next_Scene()
    {
        // Loads straight away, without the confirmation panel.
        sceneReq = LoadSceneRequest.next_Scene;

        PlayAudio_FX(ButtonClick_Normal);
        LoadScene();
    }
    #endregion

    private void Set_Ammo ()
    {
        // The texture index equals the ammo index, so UI_Ammo_Sprites needs an entry for every
        // ammo_No the buttons can reach.
        UI_Ammo_RawImage.texture = UI_Ammo_Sprites[ammo_No];
        UI_Ammo_RawImage.GetComponent<Animator>().SetTrigger("Trigger");

        // Maps indices 0 to 9 onto ball types in a fixed order; any other index changes the sprite
        // but leaves the cannon's ball type as it was.
        if (ammo_No == 0)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.wood_Ball;
        }
        if (ammo_No == 1)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.iron_Ball;
        }
        if (ammo_No == 2)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.spike_Ball;
        }
        if (ammo_No == 3)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.fire_Ball;
        }
        if (ammo_No == 4)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.frost_Ball;
        }
        if (ammo_No == 5)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.acid_Ball;
        }
        if (ammo_No == 6)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.electric_Ball;
        }
        if (ammo_No == 7)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.poison_Ball;
        }
        if (ammo_No == 8)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.explosive_Ball;
        }
        if (ammo_No == 9)
        {
            cannoneers.GetComponent<CannonScript>().cannon_Ball_Type = CannonScript.CannonBallType.explosive_Fuse_Ball;
        }

        PlayAudio_FX(ButtonClick_ChangeAmmo);
    }

    public void Button_WatchAdd(string rewardType)
    {
        // Only ExtraBall and ExtraGold set a reward type; any other string keeps the previous
        // type, and the ad is still shown.
        if(rewardType == "ExtraBall")
            GameObject.Find("Monetizing[SN]").GetComponent<Monetizing_System>().reward_Type = Monetizing_System.rewardType.extraCannon;

        if (rewardType == "ExtraGold")
            GameObject.Find("Monetizing[SN]").GetComponent<Monetizing_System>().reward_Type = Monetizing_System.rewardType.extraGold;


        GameObject.Find("Monetizing[SN]").GetComponent<Monetizing_System>().Button_ShowRewardedAd();
    }

    public void Button_Like_Sanboxlevel()
    {

    }

    private void LoadScene ()
    {
        // Restores normal time first, because the loading coroutine waits on WaitForSeconds, which
        // uses scaled time and would never finish while paused.
        Time.timeScale = 1;

        if (sceneReq == LoadSceneRequest.main_Menu)
        {
            StartCoroutine(Loading_Scene_Process("Main Menu"));
        }

        // ---

        if(sceneReq == LoadSceneRequest.reload)
        {
            // eğer oyun durumu level playse
            if (SceneManager.GetActiveScene().name == "Level Play")
            {
                // In Level Play only, a general restart event is sent, then one more event picked
                // by the active result panel, checked in this order: victory, out of balls,
                // civilian death, none.
                StaticField.Event_Level_Restart(GetComponent<LevelMaker>().level_No);

                if(GetComponent<UI_Ingame>().panel_Victory.activeInHierarchy)
                {
                    StaticField.Event_Level_Restart_After_Won(GetComponent<LevelMaker>().level_No); // seviyeyi kazandıktan sonra restartladı
                }
                else if (GetComponent<UI_Ingame>().panel_No_Ball_Defeat.activeInHierarchy)
                {
                    StaticField.Event_Level_Restart_After_NoCannon(GetComponent<LevelMaker>().level_No); // toplar bittiğinden kaybettikten sonra restartldı
                }
                else if (GetComponent<UI_Ingame>().panel_Civil_Death.activeInHierarchy)
                {
                    StaticField.Event_Level_Restart_After_CivilDeath(GetComponent<LevelMaker>().level_No); // sivil öldürdüğünden kaybettikten sonra restartladı
                }

                else // decision paneli hiçbirini aktif değil ise - oyna butonuna bastıktan sonra restartlayarak sonuç ekranına ulaşmadan çıktı
                {
                    StaticField.Event_Level_Restart_After_NoResult(GetComponent<LevelMaker>().level_No);
                }


                // A further event records whether any extra cannonball was taken in this attempt.
                if (GetComponent<Game_Engine>().extra_Cannonball_Taken > 0)
                    StaticField.Event_Level_Restart_After_WatchAd(GetComponent<LevelMaker>().level_No); // sonuç sonrası extra cannonball kullandı
                else
                    StaticField.Event_Level_Restart_After_NoWatchAd(GetComponent<LevelMaker>().level_No);
            }

            // Reloads whatever scene is active, not only Level Play.
            StartCoroutine(Loading_Scene_Process(SceneManager.GetActiveScene().name));
        }

        // ---

        if (sceneReq == LoadSceneRequest.next_Scene)
        {
            // GetString returns an empty string for a missing key. For example, with level_No 4
            // the code looks up Play_Level_Encoded_Key5 and goes to Main Menu if that key is
            // absent; otherwise it saves 5 as Selected_Level_No and loads Level Play.
            if (PlayerPrefs.GetString("Play_Level_Encoded_Key" + (GetComponent<LevelMaker>().level_No + 1)) == string.Empty ||
                PlayerPrefs.GetString("Play_Level_Encoded_Key" + (GetComponent<LevelMaker>().level_No + 1)) == null)
            {
                StartCoroutine(Loading_Scene_Process("Main Menu"));
            }
            else
            {
                PlayerPrefs.SetInt("Selected_Level_No", (GetComponent<LevelMaker>().level_No) + 1);
                StartCoroutine(Loading_Scene_Process("Level Play"));
            }
        }


        // ---

        if(sceneReq == LoadSceneRequest.market)
        {
            StartCoroutine(Loading_Scene_Process("Main Menu"));
        }


        // ---

        if(sceneReq == LoadSceneRequest.maker)
        {
            StartCoroutine(Loading_Scene_Process("Level Maker"));
        }

        // ---

        if (sceneReq == LoadSceneRequest.playOnline)
        {
            StartCoroutine(Loading_Scene_Process("Level Play Online"));
        }
    }


    IEnumerator Loading_Scene_Process (string lvlName)
    {
        Loading_Panel.SetActive(true);
        // The tip is a random entry from the StaticField object's loading_Infos, passed through
        // MultiLanguage.Translate; an int Random.Range excludes its upper bound, so the index
        // always stays in range.
        loading_Info_Text.text = MultiLanguage.Translate( GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos[Random.Range(0, GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos.Length)], false);
        loading_RawImage.texture = loading_Pages[Random.Range(0, loading_Pages.Length)].texture;
        loading_Slider.value = 0f;
        loading_Progress.text = "0%";

        // A fixed one-second wait keeps the loading screen visible before loading begins.
        yield return new WaitForSeconds(1f);


        AsyncOperation operation = SceneManager.LoadSceneAsync(lvlName);

        while (!operation.isDone)
        {
            // AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps it to 0..1. For example, 0.45 becomes 0.5 and shows 50%, and 0.3 becomes 0.333,
            // which CeilToInt rounds up to 34%.
            float progress = operation.progress / 0.9f;

            int p = Mathf.CeilToInt((progress) * 100);

            loading_Slider.value = progress;

            string prog = p.ToString();

            loading_Progress.text = prog + "%";
            // Waits one frame between progress updates.
            yield return null;
        }
    }

    void PlayAudio_FX(AudioClip sound)
    {
        // Plays on effect source child 1, so clicks follow the effect mute setting, not the music
        // one.
        Camera.main.transform.GetChild(1).gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }
}
