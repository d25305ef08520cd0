// L1-L12 and the rules they rest on: the "Level Play" siege, reached from the menu's level buttons and played
// through the host's typed commands (taps, the crew's animation events, the contacts physics would report).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Database;
using GoogleMobileAds.Api;
using Xunit;
using BallType = CannonScript.CannonBallType;
using Effect = Building_Part.ActiveEffects;

/// <summary>
/// Each siege is started by Play, which unlocks the level in PlayerPrefs and taps its button on the
/// menu; shots, loader steps and hits are then typed as the crew's animation events and physics
/// contacts, and state is read straight off the components.
/// </summary>
public class LevelPlayTests : GameTest
{
    /// <summary>
    /// One shot: the fire button, the captain's FireOrder event, then the launcher's Launch event,
    /// which fires the ball.
    /// </summary>
    static readonly string[] Fire = { "Canvas Button_Give_Fire_Order", "Captain FireOrder", "Launcher Launch" };
    /// <summary>
    /// Readies the cannon again: the loader's last placing step, its GrabPlaceBall Enter event (L3
    /// shows the cannon is then ready), and the look button to turn the camera back to the cannon.
    /// </summary>
    static readonly string[] Ready = { "Loader Play Place_Cannon_Ball2", "Loader GrabPlaceBall Enter", "Canvas Button_Look_Castle_And_Cannon Button_Look" };

    static CannonScript Cannon => Get<CannonScript>("Cannoneers");
    static Game_Engine Game => Get<Game_Engine>("Canvas");
    static UI_Ingame Ui => Get<UI_Ingame>("Canvas");
    static Camera Cam => Camera.main;
    /// <summary>
    /// The clip last played by the camera's second child, which the tests read for hit, ammo and
    /// result sounds.
    /// </summary>
    static AudioClip Voiced => Cam.transform.GetChild(1).GetComponent<AudioSource>().lastPlayed;

    /// <summary>Taps level N, unlocked as a win of the one before does, on the menu (after the menu commands given); with turned, waits until LevelMaker has turned the camera to the cannon. Gives the events sent.</summary>
    static string Play(int level, bool turned = true, params string[] menu) => Events(() =>
    {
        // Level_Point N at 1 is what L8 shows a win of the level before leaves, so the button of
        // level N is open.
        PlayerPrefs.SetInt("Level_Point" + level, 1);
        Launch();
        Do(menu);
        Do("Canvas UI_Button_Open_Level_Select_Menu");
        // A page holds ten level buttons, so levels 10 and up need the next page; the button is
        // Level_Text plus level % 10, so level 13 is Level_Text3 on the second page.
        if (level >= 10)
        {
            Do("Canvas Level_Select_Next_Page");
        }
        // 1.2 s for the load, then 2.2 s until the camera has turned to the cannon, or only 0.1 s
        // to look at the level while the camera still faces the castle.
        Do("Canvas Load_Level_Button Level_Text" + level % 10, "wait 1.2", turned ? "wait 2.2" : "wait 0.1");
    });

    /// <summary>
    /// Gives the events sent while these commands run.
    /// </summary>
    static string Events(params string[] lines) => Events(() => Do(lines));

    /// <summary>Fires that many balls, each followed by the loader readying the cannon and the camera back on it.</summary>
    static void Shots(int count)
    {
        // Each shot uses one ball, so Shots(5) on level 0, which has five, empties the cannon.
        for (int i = 0; i < count; i++)
        {
            Do(Fire);
            Do(Ready);
        }
    }

    /// <summary>The crew launches a ball of that type, renamed after it.</summary>
    static GameObject Launched(BallType type)
    {
        // Only the Launch event is typed, skipping the fire order, which L3 shows is where a ball
        // is taken from the count.
        Cannon.cannon_Ball_Type = type;
        Do("Launcher Launch", "wait 0.02");
        GameObject ball = Find("Ball(Clone)");
        // The new name keeps a later Find("Ball(Clone)") from returning this ball and lets the
        // next commands address it by its type.
        ball.name = type.ToString();
        return ball;
    }

    /// <summary>
    /// Counts how many of the first eleven balls in the cannon's ammo display are active, the balls
    /// shown as left.
    /// </summary>
    static int ActiveAmmo => Enumerable.Range(0, 11).Count(i => Cannon.ammo.transform.GetChild(i).gameObject.activeSelf);

    [Fact]
    public void L1_Start_decodes_the_level_opens_tutorial_or_story_and_turns_to_the_cannon()
    {
        // Level 10 played after switching to English shows its English title and opens the story
        // hint in mini_Info.
        Play(10, true, "Canvas UI_Button_Change_Language English");
        Assert.Equal("Stone Tower", Ui.level_Name_Text.text);
        Assert.True(Find("mini_Info").activeSelf);
        Assert.StartsWith("Some deserters from defeated Crusade Army", Get<Text>("mini_Info_Text").text);

        // Turned is false, so the level is checked before the camera has turned to the cannon.
        string events = Play(0, false);
        Assert.Equal(new Vector3(48, 0.5f, 0), Find("Wood0(Clone)").transform.position);
        Assert.Equal(new Vector3(48, 1.5f, 0), Find("Soldier0(Clone)").transform.position);
        Assert.Equal(5, Game.ammo_Count);
        Assert.Equal(new Vector2(1, 2), Game.ammo_Star_Point);
        // Four of the five balls are shown: after the first shot L3 has 4 balls and 3 shown, so
        // one ball is always counted as in the cannon.
        Assert.Equal(4, ActiveAmmo);
        Assert.Equal(new[] { true, false, false }, Ui.ammo_Lock_Status.Take(3));
        Assert.Equal(6, Cam.orthographicSize);
        Assert.Equal("Road to the Istanbul", Ui.level_Name_Text.text);
        // Level 0 opens the tutorial instead of the story hint.
        Assert.True(Get<Tutorial>("Canvas").tutorial_Panel.activeSelf);
        Assert.Equal("Wellcome to Ottoman Cannoneers", Get<Tutorial>("Canvas").tutorial_text.text);
        Assert.False(Find("mini_Info").activeSelf);
        Assert.Contains("level_played_ingame level_name=level_0", events);
        // Right after the load the camera looks at the castle, and two seconds later at the
        // cannon.
        Assert.Equal(CannonScript.CamLookPoint.castle, Cannon.cam_Look_Point);
        Do("wait 2");
        Assert.Equal(CannonScript.CamLookPoint.cannon, Cannon.cam_Look_Point);
    }

    [Fact]
    public void L2_A_drag_turns_the_cannon_within_limits_and_the_camera_moves_between_views()
    {
        Play(0);
        Do("wait 2");
        // The cannon view puts the camera at (-3.5, 5, -20); the castle view below puts it at (50,
        // 5, -20).
        Assert.Equal(new Vector3(-3.5f, 5, -20), Cam.transform.position);

        // A 270-pixel drag down held for a second leaves the cannon at 13 degrees, and while the
        // finger is down the wheeler has Rotating on with value -0.5.
        Do("touch 960 540", "touch 960 810", "wait 1", "lift");
        Assert.Equal(13f, Cannon.cannon_Angle, 3);
        Animator wheeler = Get<Animator>("Wheeler");
        Assert.Equal(true, wheeler.parameters["Rotating"]);
        Assert.Equal(-0.5f, wheeler.parameters["Rotating_Val"]);
        Do("wait 0.1");
        // Rotating turns off within 0.1 s of the lift.
        Assert.Equal(false, wheeler.parameters["Rotating"]);
        // A full-height drag held three seconds each way reaches the limits: 40 on the pivot's z
        // one way, -5 as cannon_Angle the other.
        Do("touch 960 0", "touch 960 1080", "wait 3", "lift");
        Assert.Equal(40f, Cannon.cannon_Rotate_Pivot.transform.localEulerAngles.z, 2);
        Do("touch 960 1080", "touch 960 0", "wait 3", "lift");
        Assert.Equal(-5f, Cannon.cannon_Angle);

        Do("Canvas Button_Look_Castle_And_Cannon Button_Look", "wait 2");
        Assert.Equal(new Vector3(50, 5, -20), Cam.transform.position);
        // After switching to the castle view the look button shows the Look_Cannon sprite.
        Assert.Equal("Look_Cannon", Get<Image>("Button_Look").sprite.name);
    }

    [Fact]
    public void L3_The_fire_order_launches_a_ball_and_the_loader_readies_the_cannon()
    {
        Play(0);
        Do("Canvas Button_Look_Castle_And_Cannon Button_Look", "Canvas Button_Give_Fire_Order");
        // Fire pressed while the camera faces the castle takes no ball; back in the cannon view
        // the order goes through and the count drops to 4.
        Assert.Equal(5, Game.ammo_Count);

        Do("Canvas Button_Look_Castle_And_Cannon Button_Look", "Canvas Button_Give_Fire_Order");
        Assert.Equal(4, Game.ammo_Count);
        Assert.Equal(true, Get<Animator>("Captain").parameters["FireOrder"]);
        Do("Captain FireOrder");
        Assert.Equal(true, Get<Animator>("Launcher").parameters["Launch"]);
        Do("Launcher Launch", "wait 0.02");
        GameObject ball = Find("Ball(Clone)");
        // The ball starts at (1, 1, 0) with velocity (11, 0) at the cannon's starting angle, the
        // blast particle shows and the camera follows to the castle.
        Assert.Equal(new Vector3(1, 1, 0), ball.transform.position);
        Assert.Equal(new Vector2(11, 0), ball.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Cannon.particle_Cannon_Explosion.activeSelf);
        Assert.Equal(CannonScript.CamLookPoint.castle, Cannon.cam_Look_Point);

        Animator loader = Get<Animator>("Loader");
        // The loader's Stance goes 1 after the shot, 3 after running to the cannon, 4 once the
        // ball is placed and the cannon is ready, and 0 after walking back to x -6.
        Assert.Equal(1, loader.parameters["Stance"]);
        Do("Loader Play Grab_Cannon_Ball", "Loader GrabPlaceBall Exit");
        Assert.True(Find("Carried_Ball").activeSelf);
        // Grabbing takes a ball from the pile: of the 4 left, 3 are shown and one is carried.
        Assert.Equal(3, ActiveAmmo);
        Do("Loader Play Run", "wait 3");
        Assert.Equal(3, loader.parameters["Stance"]);
        Assert.Equal(-2f, Find("Loader").transform.position.x, 0);
        Do("Loader Play Place_Cannon_Ball", "Loader GrabPlaceBall Exit");
        Assert.False(Find("Carried_Ball").activeSelf);
        Do("Loader Play Place_Cannon_Ball2", "Loader GrabPlaceBall Enter");
        Assert.Equal(4, loader.parameters["Stance"]);
        Assert.Equal(CannonScript.CannonStance.ready, Cannon.stance);
        Do("Loader Play Walk", "wait 5");
        Assert.Equal(0, loader.parameters["Stance"]);
        Assert.Equal(-6f, Find("Loader").transform.position.x, 0);
    }

    [Fact]
    public void L4_Next_and_previous_ammo_step_through_the_unlocked_types()
    {
        Play(4);
        Do("Canvas Button_Next_Ammo", "Canvas Button_Next_Ammo");
        // Level 4 has three types in order wood, iron, spike; two Next steps from wood reach
        // spike.
        Assert.Equal(BallType.spike_Ball, Cannon.cannon_Ball_Type);
        // Each step swaps the ammo image, triggers its animation and plays Click_Ammo.
        Assert.Equal("Spike_Ammo", Ui.UI_Ammo_RawImage.texture.name);
        Assert.Equal(true, Ui.UI_Ammo_RawImage.GetComponent<Animator>().parameters["Trigger"]);
        Assert.Equal("Click_Ammo", Voiced.name);
        Do("Canvas Button_Next_Ammo");
        // A third Next stays on spike at index 2, as the last unlocked type.
        Assert.Equal(2, Ui.ammo_No);
        Do("Canvas Button_Previous_Ammo");
        Assert.Equal(BallType.iron_Ball, Cannon.cannon_Ball_Type);
        Do("Canvas Button_Previous_Ammo", "Canvas Button_Previous_Ammo");
        // Previous steps back to iron and then stops at wood, index 0, instead of wrapping.
        Assert.Equal(0, Ui.ammo_No);
        Assert.Equal(BallType.wood_Ball, Cannon.cannon_Ball_Type);
    }

    [Fact]
    public void L5_A_fired_ball_damages_what_it_hits_by_its_speed_and_mass()
    {
        Play(0);
        // A short drag changes the angle before firing, but the ball's speed stays 11.
        Do("touch 960 540", "touch 960 700", "wait 0.5", "lift");
        Do(Fire);
        Rigidbody2D ball = Get<Rigidbody2D>("Ball(Clone)");
        float damage = ball.velocity.sqrMagnitude * ball.mass / 2;
        // Damage is the ball's kinetic energy v²·m/2: 121 · m / 2 = 121 gives a mass of 2.
        Assert.Equal(121f, damage, 2);

        Do("Ball(Clone) OnCollisionEnter2D Wood0(Clone)");
        // The hit takes that energy off the wood's 150 durability and plays the wood sound.
        Assert.Equal(150 - damage, Get<Building_Part>("Wood0(Clone)").durability, 3);
        Assert.Equal("Wood_Touch", Voiced.name);
    }

    [Fact]
    public void L6_Parts_hold_by_material_and_mass_hit_each_other_and_break_into_particles()
    {
        Play(4);
        Building_Part wood = Get<Building_Part>("Wood1(Clone)");
        Building_Part stone = Get<Building_Part>("Stone1(Clone)");
        // Level 4's Wood1 starts at 90 durability with burn resistance 0.5 and Stone1 at 200, so
        // starting values differ by part.
        Assert.Equal(90, wood.durability);
        Assert.Equal(0.5f, wood.burn_Resistance);
        Assert.Equal(200, stone.durability);

        // After set Wood1(Clone) 4,0 the wood's contact with the stone takes 15 and plays
        // Wood_Impact, and its contact with the soldier leaves him at 40 of 100.
        Do("set Wood1(Clone) 4,0", "Wood1(Clone) OnCollisionEnter2D Stone1(Clone)", "Wood1(Clone) OnCollisionEnter2D Soldier0(Clone)");
        Assert.Equal(185, stone.durability);
        Assert.Equal("Wood_Impact", Voiced.name);
        Assert.Equal(40, Get<Enemy_Script>("Soldier0(Clone)").health);

        Do("Canvas Button_Next_Ammo");
        Do(Fire);
        // The second type, iron per L4, breaks Wood1 on the next frame, leaving its particle at
        // the part's place.
        Do("Ball(Clone) OnCollisionEnter2D Wood1(Clone)", "wait 0.02");
        Assert.Null(Find("Wood1(Clone)"));
        Assert.Equal(new Vector3(48, 0.5f, 0), Find("Wood_Particle(Clone)").transform.position);
        // A stone shrunk to 0.04 on x is replaced by its particle a frame later.
        stone.transform.localScale = new Vector3(0.04f, 1, 1);
        Do("wait 0.02");
        Assert.Null(Find("Stone1(Clone)"));
        Assert.NotNull(Find("Stone_Particle(Clone)"));
    }

    [Fact]
    public void L7_Humans_count_as_enemies_gesture_and_die_with_their_bar_hidden()
    {
        Play(9);
        // Level 9 has two enemies, a soldier and a king; after 15 s each has a gesture parameter
        // set.
        Assert.Equal(2, Game.enemy_Count);
        Do("wait 15");
        foreach (string name in new[] { "Soldier0(Clone)", "King0(Clone)" })
        {
            Animator anim = Get<Animator>(name);
            Assert.True(anim.parameters.ContainsKey("Normal_Gesture") || anim.parameters.ContainsKey("Provoke_Gesture"));
        }

        Do(Fire);
        Do("Ball(Clone) OnCollisionEnter2D Soldier0(Clone)");
        Enemy_Script soldier = Get<Enemy_Script>("Soldier0(Clone)");
        // A direct hit kills the soldier: his script is off, Death is set, his health bar is
        // hidden, the death sprite shows, Grunt plays and one enemy is left.
        Assert.False(soldier.enabled);
        Assert.Equal(true, soldier.anim.parameters["Death"]);
        Assert.False(soldier.health_Slider.transform.parent.gameObject.activeSelf);
        Assert.True(soldier.death_Sprite.activeSelf);
        Assert.Equal("Grunt", Voiced.name);
        Assert.Equal(1, Game.enemy_Count);
    }

    [Fact]
    public void L8_Victory_gives_stars_unlocks_the_next_level_and_counts_the_gold()
    {
        Play(0);
        Do(Fire);
        string events = Events("Ball(Clone) OnCollisionEnter2D Soldier0(Clone)", "wait 2.9");
        // The level is not yet finished 2.9 s after the last enemy dies and is finished by 3.1 s.
        Assert.False(Game.level_Finished);
        events += Events("wait 0.2");

        Assert.True(Game.level_Finished);
        Assert.False(Ui.Game_Panel.activeSelf);
        Assert.True(Ui.panel_Victory.activeInHierarchy);
        Assert.All(Ui.stars, s => Assert.True(s.activeSelf));
        // A three-star win stores 4 in Level_Point0 and the one-star win of the results test
        // stores 2, so the stored value is stars + 1; Level_Point1 becomes 1, opening level 1.
        Assert.Equal(4, PlayerPrefs.GetInt("Level_Point0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Point1"));
        // Gold is 50 per star plus 100 less the seconds taken, rounded up: three stars after 5.2 s
        // give 150 + 100 - 6 = 244.
        Assert.Equal(150 + 100 - Mathf.CeilToInt(Game.timer), Game.gold);
        Assert.Equal(Game.gold, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(Game.gold, Get<Monetizing_System>("Monetizing[SN]").rewarded_Gold);
        // A win leaves an interstitial ad loaded and the reward gold set to the level's gold.
        Assert.True(Get<Monetizing_System>("Monetizing[SN]").interstitial.IsLoaded());
        Assert.Equal("Win", Voiced.name);
        // The dead soldier's tag has been cleared by the end.
        Assert.Equal("Untagged", Find("Soldier0(Clone)").tag);
        foreach (string e in new[] { "level_result_victory", "level_won_without_cannonball_ad", "level_earned_star_three" })
        {
            Assert.Contains(e + " level_name=level_0", events);
        }
        Do("wait 6");
        // Six seconds later the score text shows the new total.
        Assert.Equal(Game.gold.ToString(), Ui.UI_score.text);
    }

    [Fact]
    public void L9_The_extra_ball_comes_from_AdMob_and_the_extra_gold_then_from_Unity_Ads()
    {
        Play(0);
        Shots(5);
        Do("wait 15.1");
        // Five shots empty the cannon, and 15.1 s later the no-ball defeat panel is up.
        Assert.True(Ui.panel_No_Ball_Defeat.activeInHierarchy);

        string events = Events("Canvas Button_WatchAdd ExtraBall");
        // Showing the AdMob rewarded video leaves it unloaded.
        Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
        // The ad gives one ball back, counts the extra ball taken, reopens the game panel, clears
        // the counter and hides the extra-ball reward button.
        Assert.Equal(1, Game.ammo_Count);
        Assert.Equal(1, Game.extra_Cannonball_Taken);
        Assert.False(Ui.Result_Panel.activeSelf);
        Assert.True(Ui.Game_Panel.activeSelf);
        Assert.Equal(string.Empty, Ui.no_Ammo_Counter.text);
        Assert.False(Find("Reward_Button_ExtraCannon[SN]").activeSelf);
        Assert.Contains("level_watch_add_cannon_ball level_name=level_0", events);

        Do(Fire);
        events = Events("Ball(Clone) OnCollisionEnter2D Soldier0(Clone)", "wait 3.1");
        // A win with the ad ball sends the with-cannonball-ad variant of the win event.
        Assert.Contains("level_won_with_cannonball_ad level_name=level_0", events);
        int gold = Game.gold;
        events = Events("Canvas Button_WatchAdd ExtraGold");
        // The gold reward from Unity Ads leaves the AdMob rewarded video loaded again.
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        // Extra gold doubles the level's gold both in the game and in PlayerPrefs.
        Assert.Equal(2 * gold, Game.gold);
        Assert.Equal(2 * gold, PlayerPrefs.GetInt("Gold"));
        Assert.False(Find("Reward_Button_ExtraGold[SN]").activeSelf);
        Assert.Contains("level_watch_extra_gold level_name=level_0", events);
        Do("wait 12");
        // Twelve seconds later the score shows the doubled gold.
        Assert.Equal((2 * gold).ToString(), Ui.UI_score.text);
    }

    [Fact]
    public void L10_The_ingame_menu_pauses_toggles_sound_and_leaves_by_the_quit_dialog_also_for_online_play()
    {
        Play(0);
        Do("Canvas Button_Pause", "wait 1");
        // Pause stops time and swaps the game panel for the pause panel; Unpause and Close both
        // set timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Ui.Pause_Panel.activeSelf);
        Assert.False(Ui.Game_Panel.activeSelf);
        Do("Canvas Button_Unpause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Ui.Game_Panel.activeSelf);
        Do("Canvas Button_Pause", "Canvas Button_Close");
        Assert.Equal(1, Time.timeScale);

        Do("Canvas Button_Options", "wait 1");
        // A second after Options the banner has opened to full height.
        Assert.Equal(1, Ui.options_Banner.transform.localScale.y);

        Do("Canvas Button_Music_On_Off Button_Music", "Canvas Button_Sound_On_Off Button_Sound");
        Assert.True(Ui.UI_Music_Ban_Icon.activeSelf);
        // Music and sound off are saved as 1 in PlayerPrefs; after the next level loads both ban
        // icons are still on and all three camera audio sources are muted.
        Assert.Equal(1, PlayerPrefs.GetInt("Ingame_Music_Disabled"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ingame_Fx_Disabled"));

        Do("Canvas Button_Main_Menu", "Canvas Button_Disagree_Quit");
        // Disagree closes the quit dialog without asking for a scene.
        Assert.False(Ui.Really_Quit_Panel.activeSelf);
        Assert.Equal(UI_Ingame.LoadSceneRequest.none, Ui.sceneReq);
        Do("Canvas Button_Next_Scene");
        // Next_Scene shows the loading panel, and 1.2 s later level 1 is loaded.
        Assert.True(Ui.Loading_Panel.activeSelf);
        Do("wait 1.2");
        Assert.Equal(1, Get<LevelMaker>("Canvas").level_No);
        Assert.True(Ui.UI_Music_Ban_Icon.activeSelf && Ui.UI_Sound_Ban_Icon.activeSelf);
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(Cam.transform.GetChild(i).GetComponent<AudioSource>().mute));

        string key = DefaultLevels.Keys()[0];
        // A record holding the first default level's key gives the sandbox list one entry.
        FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child("k1").SetRawJsonValueAsync(JsonUtility.ToJson(new RecordLevelToServer(key, "Kale", 0, 0, 0)));
        // From inside a level, playing online first asks the quit question; agreeing loads Level
        // Play Online with that key.
        string events = Events("Canvas Button_MainMenu_OpenSandPanel topnew", "Canvas Button_PlayOnline Button_Example[SN](Clone)", "Canvas Button_Agree_Quit", "wait 1.2");
        Assert.Equal("Level Play Online", SceneManager.GetActiveScene().name);
        Assert.Equal(key, Get<LevelMaker>("Canvas").level_Key);
        Assert.Contains("level_played_sandbox", events);

        // Market, once agreed, returns to the Main Menu.
        Do("Canvas Button_Market", "Canvas Button_Agree_Quit", "wait 1.2");
        Assert.NotNull(Get<UI_Main_Menu>("Canvas"));
    }

    [Fact]
    public void L11_The_tutorial_pages_through_its_hints_and_closes()
    {
        Play(0);
        Tutorial tutorial = Get<Tutorial>("Canvas");
        // The tutorial starts on hint 0.
        Assert.Equal(LevelPlayScene.TutorialHints[0], tutorial.tutorial_text.text);
        for (int page = 1; page < 7; page++)
        {
            Do("Canvas Button_Tutorial_Next");
            Assert.Equal(LevelPlayScene.TutorialHints[page], tutorial.tutorial_text.text);
            // Each Next shows the next of seven hints with exactly that page's tutorial object
            // active.
            Assert.Equal(new[] { page }, Enumerable.Range(0, 7).Where(i => tutorial.tutorial_objects[i].activeSelf));
        }
        // Next on the last page closes the panel.
        Do("Canvas Button_Tutorial_Next");
        Assert.False(tutorial.tutorial_Panel.activeSelf);

        tutorial.tutorial_Panel.SetActive(true);
        // Close also hides an open tutorial.
        Do("Canvas Button_Close_Tutorial");
        Assert.False(tutorial.tutorial_Panel.activeSelf);
    }

    [Fact]
    public void L12_Warning_panel_timed_destroy_muzzle_light_wheeler_line_and_version()
    {
        Launch();
        // The menu shows S 1.0 as its version text.
        Assert.Equal("S 1.0", Get<Text>("Text_Version").text);
        Play(0);
        Do(Fire);
        Light light = Cannon.particle_Cannon_Explosion.GetComponent<Light>();
        // The muzzle light is on at the shot, off 0.2 s later, and by 1.2 s the explosion object
        // is off with its light enabled again.
        Assert.True(light.enabled);
        Do("wait 0.2");
        Assert.False(light.enabled);
        Do("wait 1");
        Assert.False(Cannon.particle_Cannon_Explosion.activeSelf);
        Assert.True(light.enabled);

        LineRenderer line = Get<LineRenderer>("Wheeler");
        // The wheeler's line runs from the wheel pivot to the left hand and then to the right
        // hand.
        Assert.Equal(new[] { Find("Wheel_Pivot"), Find("Left_Hand"), Find("Right_Hand") }.Select(g => g.transform.position), line.positions);

        GameObject warning = Find("warning_Bottom");
        warning.SetActive(true);
        // An activated warning hides itself between 2.9 and 3.1 s later.
        Do("wait 2.9");
        Assert.True(warning.activeSelf);
        Do("wait 0.2");
        Assert.False(warning.activeSelf);

        // A wood part's destroy particle removes itself between 1.9 and 2.1 s after being made.
        UnityEngine.Object.Instantiate(Get<LevelMaker>("Canvas").prefab_Wood[0].GetComponent<Building_Part>().destroy_Particles[0]);
        Do("wait 1.9");
        Assert.NotNull(Find("Wood_Particle(Clone)"));
        Do("wait 0.2");
        Assert.Null(Find("Wood_Particle(Clone)"));
    }

    [Fact]
    public void Results_No_balls_count_down_to_defeat_and_a_later_win_earns_one_star()
    {
        Play(0);
        Shots(5);
        Assert.Equal(0, Game.ammo_Count);
        // With no ball left, the counter shows 5 at 9.9 s, and by 15 s the no-ball defeat is
        // reached.
        Do("wait 9.9");
        Assert.Equal("5", Ui.no_Ammo_Counter.text);
        string events = Events("wait 5.1");
        Assert.True(Ui.panel_No_Ball_Defeat.activeInHierarchy);
        Assert.False(Ui.Game_Panel.activeSelf);
        // The no-cannonball result is sent exactly once.
        Assert.Single(events.Split('\n'), line => line.Contains("level_result_no_cannonball level_name=level_0"));

        // The Space key gives one ball back and closes the result panel.
        Do("key Space");
        Assert.Equal(1, Game.ammo_Count);
        Assert.False(Ui.Result_Panel.activeSelf);
        Do(Fire);
        Do("Ball(Clone) OnCollisionEnter2D Soldier0(Clone)", "wait 3.1");
        Assert.True(Ui.panel_Victory.activeInHierarchy);
        Assert.Equal(new[] { true, false, false }, Ui.stars.Select(s => s.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("Level_Point0"));
        // The later win earns one star, stores 2 in Level_Point0 and pays 50 plus the time bonus,
        // clamped between 0 and 100.
        Assert.Equal(50 + Mathf.Clamp(100 - Mathf.CeilToInt(Game.timer), 0, 100), Game.gold);
    }

    [Fact]
    public void Balls_Each_type_does_its_own_harm()
    {
        // Level 19 holds a stone with 300 durability, an iron part with 3000 and a soldier;
        // Launched fires each type straight at them.
        Play(19);
        Building_Part stone = Get<Building_Part>("Stone0(Clone)");
        Building_Part iron = Get<Building_Part>("Iron0(Clone)");
        Enemy_Script soldier = Get<Enemy_Script>("Soldier0(Clone)");

        GameObject wood = Launched(BallType.wood_Ball);
        Do("wood_Ball OnCollisionEnter2D Stone0(Clone)");
        // The wood ball takes 121 from the stone, and its Wood_Ball child is shown.
        Assert.Equal(300 - 121, stone.durability);
        Assert.True(wood.transform.Find("Wood_Ball").gameObject.activeSelf);
        Launched(BallType.iron_Ball);
        Do("iron_Ball OnCollisionEnter2D Iron0(Clone)");
        // The iron ball takes 242 from the iron, twice the wood ball's 121.
        Assert.Equal(3000 - 242, iron.durability);

        Cannon_Ball spike = Launched(BallType.spike_Ball).GetComponent<Cannon_Ball>();
        Do("spike_Ball OnCollisionEnter2D Iron0(Clone)");
        // The spike ball takes 363, three times 121, and pins itself with its physics off.
        Assert.Equal(3000 - 242 - 363, iron.durability);
        Assert.True(spike.isPinned);
        Assert.False(spike.GetComponent<Rigidbody2D>().simulated);

        Cannon_Ball fire = Launched(BallType.fire_Ball).GetComponent<Cannon_Ball>();
        Do("fire_Ball OnCollisionEnter2D Stone0(Clone)", "fire_Ball OnCollisionStay2D Stone0(Clone)");
        // The fire ball takes the same 121 on contact; staying in contact lowers the stone's burn
        // resistance to -0.2 and detaches the fire particle from the ball.
        Assert.Equal(300 - 2 * 121, stone.durability);
        Assert.Equal(-0.2f, stone.burn_Resistance, 3);
        Assert.Null(fire.impact_Particles[3].transform.parent);
        Assert.True(fire.impact_Particles[3].activeSelf);

        Cannon_Ball electric = Launched(BallType.electric_Ball).GetComponent<Cannon_Ball>();
        Do("electric_Ball OnCollisionEnter2D Iron0(Clone)");
        // The electric ball electrifies the iron, shows its particle and is removed at once.
        Assert.Equal(Effect.Electrified, iron.active_Effect);
        Assert.True(electric.impact_Particles[6].activeSelf);
        Assert.Null(Find("electric_Ball"));
        Launched(BallType.acid_Ball);
        Do("acid_Ball OnCollisionEnter2D Iron0(Clone)");
        // Acid rusts the iron; frost turns the stone to ice, and its ball is gone a frame later.
        Assert.Equal(Building_Part.MaterialType.rusted_Iron, iron.material_Type);
        Launched(BallType.frost_Ball);
        Do("frost_Ball OnCollisionEnter2D Stone0(Clone)", "wait 0.02");
        Assert.Equal(Building_Part.MaterialType.ice, stone.material_Type);
        Assert.Null(Find("frost_Ball"));

        Cannon_Ball poison = Launched(BallType.poison_Ball).GetComponent<Cannon_Ball>();
        Do("poison_Ball OnCollisionEnter2D Stone0(Clone)", "Poison_Area OnTriggerStay2D Soldier0(Clone)");
        // The poison ball opens its area, which takes 0.2 health per stay contact from the
        // soldier; the ball is gone 5 s later.
        Assert.True(poison.poison_Effect_Area.activeSelf);
        Assert.Equal(100 - 0.2f, soldier.health, 3);
        Do("wait 5");
        Assert.Null(Find("poison_Ball"));

        Cannon_Ball explosive = Launched(BallType.explosive_Ball).GetComponent<Cannon_Ball>();
        Do("explosive_Ball OnCollisionEnter2D Iron0(Clone)");
        // The explosive ball takes 121 more from the iron and is removed at once, showing its
        // blast particle.
        Assert.Equal(3000 - 242 - 363 - 121, iron.durability);
        Assert.True(explosive.impact_Particles[8].activeSelf);
        Assert.Null(Find("explosive_Ball"));
        Cannon_Ball fuse = Launched(BallType.explosive_Fuse_Ball).GetComponent<Cannon_Ball>();
        Do("explosive_Fuse_Ball OnCollisionEnter2D Iron0(Clone)", "wait 4.9");
        // The fused ball takes another 121 on contact but stays until between 4.9 and 5.1 s, then
        // is removed and shows its blast particle.
        Assert.Equal(3000 - 242 - 363 - 2 * 121, iron.durability);
        Assert.NotNull(Find("explosive_Fuse_Ball"));
        Do("wait 0.2");
        Assert.Null(Find("explosive_Fuse_Ball"));
        Assert.True(fuse.impact_Particles[9].activeSelf);

        Launched(BallType.frost_Ball);
        Do("frost_Ball OnCollisionEnter2D Soldier0(Clone)");
        // A frost ball on a soldier drops his health far below zero.
        Assert.True(soldier.health < -9000);
    }

    [Fact]
    public void Parts_Burning_electrified_frozen_rusted_and_spelled()
    {
        // A second iron part, named Iron1, is made from the prefab so effects can pass between
        // parts.
        Play(13);
        Building_Part wood = Get<Building_Part>("Wood1(Clone)");
        Building_Part iron = Get<Building_Part>("Iron0(Clone)");
        Enemy_Script soldier = Get<Enemy_Script>("Soldier0(Clone)");
        GameObject other = UnityEngine.Object.Instantiate(Get<LevelMaker>("Canvas").prefab_Iron[0]);
        other.name = "Iron1";
        Building_Part iron1 = other.GetComponent<Building_Part>();

        // A burn resistance below zero sets the wood burning on the next frame.
        wood.burn_Resistance = -0.1f;
        Do("wait 0.02", "Wood1(Clone) OnCollisionStay2D Soldier0(Clone)");
        Assert.Equal(Effect.Burning, wood.active_Effect);
        Assert.True(wood.burn_Particle.activeSelf);
        // The burning wood takes 0.4 from the soldier it touches and loses 30.6 of its 90
        // durability over the next second.
        Assert.Equal(100 - 0.4f, soldier.health, 3);
        Do("wait 1");
        Assert.Equal(90 - 30.6f, wood.durability, 1);

        iron1.active_Effect = Effect.Electrified;
        // The electrified part passes the effect to the iron it touches and stops the soldier's
        // script; a second later it is back to None with its particle off.
        Do("Iron1 OnCollisionStay2D Iron0(Clone)", "Iron1 OnCollisionStay2D Soldier0(Clone)");
        Assert.Equal(Effect.Electrified, iron.active_Effect);
        Assert.True(iron1.electric_Particle.activeSelf);
        Assert.False(soldier.enabled);
        Do("wait 1");
        Assert.Equal(Effect.None, iron1.active_Effect);
        Assert.False(iron1.electric_Particle.activeSelf);

        iron.active_Effect = Effect.Frozen;
        Do("wait 0.02");
        // Frozen iron becomes ice, with durability 30 and density 10.
        Assert.Equal(30, iron.durability);
        Assert.Equal(10, iron.GetComponent<BoxCollider2D>().density);
        Assert.Equal("Ice", iron.mesh.transform.GetChild(0).GetComponent<MeshRenderer>().material.name);
        Do("Wood1(Clone) OnCollisionStay2D Iron0(Clone)");
        // A touch from the burning wood shrinks the ice to 0.998 on x, and within the next second
        // the wood is gone.
        Assert.Equal(0.998f, iron.transform.localScale.x, 4);
        Do("wait 1");
        Assert.Null(Find("Wood1(Clone)"));

        iron1.active_Effect = Effect.Acid;
        Do("wait 0.02");
        // Acid rusts the second iron and changes its material while its durability stays 3000.
        Assert.Equal(Building_Part.MaterialType.rusted_Iron, iron1.material_Type);
        Assert.Equal("Rusted_Metal", iron1.mesh.transform.GetChild(0).GetComponent<MeshRenderer>().material.name);
        Assert.Equal(3000, iron1.durability);

        iron1.active_Effect = Effect.Spelled;
        Do("wait 0.02");
        Assert.True(iron1.spell_Particle.activeSelf);
        // Spelled shrinks the part; at 0.051 on every axis it breaks within 0.2 s into a stone
        // particle.
        Assert.True(other.transform.localScale.x < 1);
        other.transform.localScale = Vector3.one * 0.051f;
        Do("wait 0.2");
        Assert.Null(Find("Iron1"));
        Assert.NotNull(Find("Stone_Particle(Clone)"));
    }

    [Fact]
    public void Deaths_A_king_clears_the_enemies_and_a_civil_fails_the_level()
    {
        Play(9);
        Do(Fire);
        Do("Ball(Clone) OnCollisionEnter2D King0(Clone)", "wait 0.02");
        // Killing the king sets the enemy count to 0 while the soldier stays at 100 health, and
        // victory follows.
        Assert.Equal(0, Game.enemy_Count);
        Assert.Equal(100, Get<Enemy_Script>("Soldier0(Clone)").health);
        Do("wait 3.1");
        Assert.True(Ui.panel_Victory.activeInHierarchy);

        Play(4);
        Do(Fire);
        // On level 4 a civilian hit fails the level within 0.04 s with its own panel, the Loose
        // sound and the civil death event.
        string events = Events("Ball(Clone) OnCollisionEnter2D Civil0(Clone)", "wait 0.04");
        Assert.True(Game.civil_Death && Game.level_Finished);
        Assert.True(Ui.panel_Civil_Death.activeInHierarchy);
        Assert.False(Ui.Game_Panel.activeSelf);
        Assert.Equal("Untagged", Find("Soldier0(Clone)").tag);
        Assert.Equal("Loose", Voiced.name);
        Assert.Contains("level_result_civil_death level_name=level_4", events);
    }

    [Fact]
    public void Reload_Sends_its_restart_events_after_no_result_a_win_and_a_defeat()
    {
        Play(0);
        // Reloading a level with no result sends exit-without-result, the two restart events and a
        // new played event within 3.4 s.
        string events = Events("Canvas Button_Reload", "Canvas Button_Agree_Quit", "wait 3.4");
        Assert.Contains("level_result_exit_without_result level_name=level_0", events);
        Assert.Contains("level_restart_after_no_reason level_name=level_0", events);
        Assert.Contains("level_restart_without_watch_add level_name=level_0", events);
        Assert.Contains("level_played_ingame level_name=level_0", events);

        Do(Fire);
        Do("Ball(Clone) OnCollisionEnter2D Soldier0(Clone)", "wait 3.1");
        events = Events("Canvas Button_Reload", "Canvas Button_Agree_Quit", "wait 3.4");
        // After a win the restart event names the win.
        Assert.Contains("level_restart_after_won level_name=level_0", events);

        Shots(5);
        Do("wait 15.1");
        events = Events("Canvas Button_Reload", "Canvas Button_Agree_Quit");
        // Five shots and 15.1 s reach the no-cannon defeat, and a reload then sends the no-cannon
        // restart.
        Assert.Contains("level_restart_after_no_cannon level_name=level_0", events);
    }
}
