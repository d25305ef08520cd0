/*
 * Keeps one startup object alive across scene loads. On first launch it seeds PlayerPrefs with
 * default options and the level strings set in the inspector, then copies the saved language,
 * sound levels and level-page limit into the main-menu canvas. Awake runs the single-instance
 * check before Start, so a second copy is destroyed before it can repeat the setup. Start reads
 * the stored level strings back into Levels_Default_Keys up to the first empty slot and derives
 * the menu's page limit from that count. The static Event_ methods send Firebase Analytics events,
 * and nearly all of them check the shared eventSendable flag first.
 */
using UnityEngine;

using System;

using Firebase.Analytics;


public class StaticField : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene reloads: the first instance sets it, and any instance created
    /// later finds it true and destroys itself.
    /// </summary>
    public static bool created = false;
    public string[] loading_Infos;
    /// <summary>
    /// Level strings filled in the inspector, up to 500 slots; the first empty or null entry ends
    /// the list for both recording and reading back.
    /// </summary>
    public string[] Levels_Default_Keys = new string[500];

    public static string encodedLevelOnline;
    public static string encodedLevelOnlineIndex;
    /// <summary>
    /// Every Event_ method except Event_Level_Played_Ingame returns without sending when this is
    /// false.
    /// </summary>
    public static bool eventSendable = true;

    private void Awake()
    {
        // Turns off all Debug logging for the whole app, so later Debug.Log calls print nothing.
        Debug.unityLogger.logEnabled = false;

        if (!created)
        {
            // Keeps this object when a new scene loads, so the static state and the event helpers
            // stay in one live instance.
            DontDestroyOnLoad(this.gameObject);
            created = true;
            RemoteSettings.Updated += HandleRemoteUpdate;

            eventSendable = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }


    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install or cleared prefs enters this
        // block; the flag written below keeps it from running again.
        if (PlayerPrefs.GetInt("Options_First_Initialized") != 1)
        {
            PlayerPrefs.SetString("Options_Language", "Turkish");
            PlayerPrefs.SetFloat("Options_Voice", 1);
            PlayerPrefs.SetFloat("Options_Music", 1);
            PlayerPrefs.SetInt("PI_LF_0", 2);
            PlayerPrefs.SetInt("PI_RF_0", 2);
            // Gives the first level a Level_Point value of 1; Unlock_All_Levels writes 3 into the
            // same key family.
            PlayerPrefs.SetInt("Level_Point0", 1);
            PlayerPrefs.SetInt("Options_First_Initialized", 1);

            // Fills the Play_Level_Encoded_Key slots that the loop below reads back on this and
            // every later launch.
            Record_Default_Levels();
            // Sent only on the first launch, and before the game_opened event sent at the end of
            // Start.
            Event_Game_Opened_First();
        }

        // Start needs a GameObject named "Canvas" that carries UI_Main_Menu in the loaded scene;
        // Find returns null otherwise, and the lines below throw.
        GameObject canvas = GameObject.Find("Canvas");

        canvas.GetComponent<UI_Main_Menu>().user_Language = PlayerPrefs.GetString("Options_Language");
        canvas.GetComponent<UI_Main_Menu>().UI_Slider_Options_Sounds[0].value = PlayerPrefs.GetFloat("Options_Voice");
        canvas.GetComponent<UI_Main_Menu>().UI_Slider_Options_Sounds[1].value = PlayerPrefs.GetFloat("Options_Music");
        canvas.GetComponent<UI_Main_Menu>().Set_Up_Level_Buttons();

        canvas.GetComponent<UI_Main_Menu>().Refresh_Market();
        

        int i;
        // Stops at the first missing key, so i ends as the count of stored levels that follow each
        // other from slot 0 (at most 500).
        for (i = 0; i < Levels_Default_Keys.Length; i++)
        {
            // GetString returns an empty string for a missing key, so the empty test is the one
            // that ends the loop.
            if (PlayerPrefs.GetString("Play_Level_Encoded_Key" + i) == string.Empty
                || PlayerPrefs.GetString("Play_Level_Encoded_Key" + i) == null)
            {
                break;
            }
            else
            {
                Levels_Default_Keys[i] = PlayerPrefs.GetString("Play_Level_Encoded_Key" + i);
            }
        }

        Debug.Log("gg" + i);

        // floor is the part past full pages of ten, and page is the number of full pages minus
        // one: i=25 gives floor 5 and page (25-5)/10-1 = 1, i=30 gives 2, and fewer than ten
        // levels gives -1.
        int floor = i % 10;
        int page = (i - floor) / 10-1;
        
        GameObject.Find("Canvas").GetComponent<UI_Main_Menu>().maxPage = page;

        Event_Game_Opened();
    }

    /// <summary>
    /// Writes each inspector entry under "Play_Level_Encoded_Key" plus its index, stopping at the
    /// first empty or null entry; stored keys past that point are left as they are.
    /// </summary>
    void Record_Default_Levels()
    {
        for (int i = 0; i < Levels_Default_Keys.Length; i++)
        {
            if (Levels_Default_Keys[i]==string.Empty || Levels_Default_Keys[i] == null)
            {
                break;
            }
            else
            {
                PlayerPrefs.SetString("Play_Level_Encoded_Key" + i.ToString(), Levels_Default_Keys[i]);
            }
            
        }
    }

    /// <summary>
    /// Sets Level_Point to 3 for all 500 indices, however many levels are actually stored.
    /// </summary>
    void Unlock_All_Levels()
    {
        for (int i = 0; i < Levels_Default_Keys.Length; i++)
        {            
                PlayerPrefs.SetInt("Level_Point" + i.ToString(), 3);
            
        }
    }


    /// <summary>
    /// Walks the level slots from 0. It fills each empty local slot from the RemoteSettings key
    /// "Level_" plus the index, and stops at the first empty slot whose remote value is null or
    /// empty. The menu's page limit is then recomputed from how far it got.
    /// </summary>
    void HandleRemoteUpdate()
    {
        //remote den duzeylari cekmek

        int i;
        for (i = 0; i < Levels_Default_Keys.Length; i++)
        {
            if (PlayerPrefs.GetString("Play_Level_Encoded_Key" + i) == string.Empty
                || PlayerPrefs.GetString("Play_Level_Encoded_Key" + i) == null)
            {
                if (!string.IsNullOrEmpty(RemoteSettings.GetString("Level_"+i.ToString())))
                {
                    PlayerPrefs.SetString("Play_Level_Encoded_Key" + i, RemoteSettings.GetString("Level_" + i.ToString()));
                }
                else
                {
                    break;
                }
            }
            else if (!string.IsNullOrEmpty(RemoteSettings.GetString("Level_" + i.ToString())))
            {
                // A slot that already holds a value is replaced by the remote value for the same
                // index, when there is one.
                PlayerPrefs.SetString("Play_Level_Encoded_Key" + i, RemoteSettings.GetString("Level_" + i.ToString()));
            }
            
        }

        // Unlike Start, no 1 is subtracted here: i=25 gives floor 5 and page 2, and i=30 gives 3.
        int floor = i % 10;
        int page = (i - floor) / 10;

        GameObject.Find("Canvas").GetComponent<UI_Main_Menu>().maxPage = page;

    }

    // Update is called once per frame
    void Update()
    {
        CheatMode();
    }


    private void CheatMode()
    {
    }

    /// <summary>
    /// Sends the current hour (0–23) in local time and in UTC; for example, 21:40 local at UTC+3
    /// sends 21 and 18.
    /// </summary>
    public static void Event_Game_Opened()
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("open_time_local", DateTime.Now.Hour);
        Parameter p2 = new Parameter("open_time_utc", DateTime.UtcNow.Hour);
        FirebaseAnalytics.LogEvent("game_opened", p1, p2);
    }
    /// <summary>
    /// Called only from the first-launch block in Start, and sends the same hour pair under
    /// first-launch names.
    /// </summary>
    public static void Event_Game_Opened_First()
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("open_time_first_local", DateTime.Now.Hour);
        Parameter p2 = new Parameter("open_time_first_utc", DateTime.UtcNow.Hour);
        FirebaseAnalytics.LogEvent("game_opened_first", p1, p2);
    }
    /// <summary>
    /// Sends the caller's string as the level name unchanged; the numbered variants below build
    /// "level_" plus the number instead, so 7 becomes "level_7".
    /// </summary>
    public static void Event_Played_Sandbox(string levelIndex)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", levelIndex);
        FirebaseAnalytics.LogEvent("level_played_sandbox", p1);
    }
    public static void Event_Played_Ingame(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_played_ingame", p1);
    }
    public static void Event_Victory(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_victory", p1);
    }
    public static void Event_Civil_Death(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_civil_death", p1);
    }
    public static void Event_No_CannonBall(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_no_cannonball", p1);
    }
    public static void Event_Level_ExitWithoutResult(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_exit_without_result", p1);
    }
    /// <summary>
    /// Sends the level_result_exit_without_result event name, the same one
    /// Event_Level_ExitWithoutResult sends.
    /// </summary>
    public static void Event_Level_Restart(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_exit_without_result", p1);
    }
    public static void Event_Level_Restart_After_Won(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_won", p1);
    }
    public static void Event_Level_Restart_After_CivilDeath(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_civil_death", p1);
    }
    public static void Event_Level_Restart_After_NoCannon(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_no_cannon", p1);
    }
    public static void Event_Level_Restart_After_NoResult(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_no_reason", p1);
    }
    public static void Event_Level_Restart_After_WatchAd(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_watch_add", p1);
    }
    public static void Event_Level_Restart_After_NoWatchAd(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_without_watch_add", p1);
    }
    public static void Event_Ad_Watched_ExtraGold(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_watch_extra_gold", p1);
    }
    public static void Event_Ad_Watched_CannonBall(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_watch_add_cannon_ball", p1);
    }
    public static void Event_Level_Won_With_Ad_Watched_CannonBall(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_won_with_cannonball_ad", p1);
    }
    public static void Event_Level_Won_Without_Ad_Watched_CannonBall(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_won_without_cannonball_ad", p1);
    }
    /// <summary>
    /// Each star count has its own method and event name; the caller picks which one to call.
    /// </summary>
    public static void Event_Level_Won_With_3_Star(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_three", p1);
    }
    public static void Event_Level_Won_With_2_Star(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_two", p1);
    }
    public static void Event_Level_Won_With_1_Star(int levelNo)
    {
        if (!eventSendable)
        {
            return;
        }

        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_one", p1);
    }
    /// <summary>
    /// Does not check eventSendable, and sends every level event name in turn with the same
    /// level_name value: twenty calls, with level_result_exit_without_result sent twice.
    /// </summary>
    public static void Event_Level_Played_Ingame(int levelNo)
    {
        Parameter p1 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("session_start", p1);

        Parameter p2 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_played_ingame", p2);

        Parameter p3 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_victory", p3);

        Parameter p4 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_civil_death", p4);

        Parameter p5 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_no_cannonball", p5);

        Parameter p6 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_exit_without_result", p6);

        Parameter p7 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_result_exit_without_result", p7);

        Parameter p8 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_won", p8);

        Parameter p9 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_civil_death", p9);

        Parameter p10 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_no_cannon", p10);

        Parameter p11 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_no_reason", p11);

        Parameter p12 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_after_watch_add", p12);

        Parameter p13 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_restart_without_watch_add", p13);

        Parameter p14 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_watch_add_cannon_ball", p14);

        Parameter p15 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_won_with_cannonball_ad", p15);

        Parameter p16 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_won_without_cannonball_ad", p16);

        Parameter p17 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_watch_extra_gold", p17);

        Parameter p18 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_three", p18);

        Parameter p19 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_two", p19);

        Parameter p20 = new Parameter("level_name", "level_" + levelNo.ToString());
        FirebaseAnalytics.LogEvent("level_earned_star_one", p20);
    }


}
