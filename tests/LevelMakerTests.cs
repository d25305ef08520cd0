// K1-K4, O1, O2: the Level Maker, the Level Tester and Level Play Online, played through the host's typed
// lines from the Main Menu; then the rules they rest on.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Firebase.Database;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelMakerTests : GameTest
{
    // The maker's camera shows x 41.1..58.9, y -1..9 at zoom 0, so screen (1440, 270) is world (54.44, 1.5).
    static void OpenMaker()
    {
        Launch();
        // The two seconds let the scene load started by the button finish before later lines look
        // up the maker's objects.
        Do("Canvas UI_Button_Maker", "wait 2");
    }

    static void Place(string part, int x, int y)
    {
        // Opens the part menu, picks the part, touches the screen centre and drags to (x, y)
        // before lifting, so the part lands at the world point under (x, y); with the camera note
        // above, (1440, 270) puts it at (54.44, 1.5).
        Do("Canvas Button_Material_Menu", "Canvas Button_Select_Material " + part, "touch 960 540", "touch " + x + " " + y, "lift", "Canvas Button_Accept_Placement");
    }

    /// <summary>
    /// activeInHierarchy rather than activeSelf, so a panel counts as hidden when any of its
    /// parents is off.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;

    static string Scene => SceneManager.GetActiveScene().name;

    // The siege: the camera turns to the cannon, one ball is fired and hits the soldier, who falls.
    static readonly string[] Win =
    {
        "Canvas Button_Look_Castle_And_Cannon Button_Look", "Canvas Button_Give_Fire_Order", "Captain FireOrder", "Launcher Launch",
        "Ball(Clone) OnCollisionEnter2D Soldier0(Clone)", "wait 5",
    };

    /// <summary>
    /// Builds a castle of one soldier and loads it in the Level Tester, the state the upload tests
    /// need before playing Win.
    /// </summary>
    static void MakeAndTest()
    {
        OpenMaker();
        Place("Soldier,0", 1440, 270);
        Do("Canvas Button_Test", "Canvas Button_Accept_Quit", "wait 2");
    }

    /// <summary>
    /// All uploads live under this one node; Uploads reads it whole as a dictionary keyed by upload
    /// id, and Level returns one entry of it.
    /// </summary>
    static DatabaseReference Levels => FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels");

    static Dictionary<string, object> Uploads() => (Dictionary<string, object>)Levels.GetValueAsync().Result.Value;

    static Dictionary<string, object> Level(string key) => (Dictionary<string, object>)Uploads()[key];

    /// <summary>Castles that other players uploaded, under the given database keys.</summary>
    static void Uploaded(params string[] keys)
    {
        // One compressed castle with a single soldier, made with LevelMaker.Compress, is shared by
        // every upload.
        string castle = LevelMaker.Compress("Soldier#0#50#1#0#0#0#0#1#1#1|?3?6?1?Kale?0?0?0");
        foreach (string key in keys)
        {
            // Each record holds the castle with the key as its name and like, played and conquered
            // at 0; Wait lets the write finish before the menu reads the list.
            Levels.Child(key).SetRawJsonValueAsync(JsonUtility.ToJson(new RecordLevelToServer(castle, key, 0, 0, 0))).Wait();
        }
    }

    /// <summary>From the menu, the first level of the sandbox list in that order.</summary>
    static void PlayOnline(string order)
    {
        // Opens the sandbox panel in the given order ("topnew" or "toplike" here), taps the first
        // listed level and waits for Level Play Online to load.
        Do("Canvas Button_MainMenu_OpenSandPanel " + order, "Canvas Button_Select_SandBox_Game Button_Example[SN](Clone)", "wait 2");
    }

    /// <summary>
    /// Leaves a level through the in-game menu and confirms the quit dialog.
    /// </summary>
    static void BackToMenu() => Do("Canvas Button_Main_Menu", "Canvas Button_Agree_Quit", "wait 2");

    [Fact]
    public void K1_PartsArePickedDraggedTurnedPlacedAndSelectedAgain()
    {
        OpenMaker();

        Do("Canvas Button_Material_Menu", "Canvas Button_Select_Material_Menu Wood");
        // Picking the Wood category shows only the wood list and hides both the stone list and the
        // category menu.
        Assert.True(Shown("panel_Wood_Select") && !Shown("panel_Stone_Select") && !Shown("panel_Menu"));

        Do("Canvas Button_Select_Material Wood,1", "touch 960 540", "touch 1440 270", "lift", "Canvas Button_Rotate_Left", "Canvas Button_Rotate_Left");
        GameObject wood = Find("Wood1(Clone)");
        // (54.44, 1.5) is the world point under screen (1440, 270) at zoom 0, as the camera note
        // at the top of the class works out.
        Assert.Equal(54.44f, wood.transform.position.x, 2);
        Assert.Equal(1.5f, wood.transform.position.y, 2);
        // L3's culture test shows one right turn gives 45, so two left turns give -90, which
        // localEulerAngles reports as 270.
        Assert.Equal(270f, wood.transform.localEulerAngles.z, 1);

        Do("Canvas Button_Accept_Placement");
        Assert.True(Shown("panel_Play_And_Menu") && !Shown("panel_Place_Item"));

        // Touching a placed part and lifting selects it again and opens the edit panel.
        Do("touch 1440 270", "lift");
        Assert.True(Shown("panel_Material_Edit"));
        Do("Canvas Button_Cancel_Placement", "set Slider_Zoom 1");
        // Cancel on a reselected part removes it from the castle.
        Assert.Null(Find("Wood1(Clone)"));
        // At zoom 0 the view is y -1..9, that is size 5 centred at 4; zoom 1 gives size 10 at y 9,
        // so the bottom edge stays at -1 (9 - 10).
        Assert.Equal(10f, Camera.main.orthographicSize);
        Assert.Equal(9f, Camera.main.transform.position.y);
    }

    [Fact]
    public void K2_OptionsPanelSetsTheBallCountAndTheAmmoTypes()
    {
        OpenMaker();

        // One increase shows 6, so the count starts at 5; ticking Toggle3 also ticks types 0 to 2,
        // as the checked prefix below shows.
        Do("Canvas Button_Level_Options", "Canvas Button_Increase_CannonBall", "set Toggle3 on");
        Assert.True(Shown("panel_Level_Options"));
        Assert.Equal("6", Get<Text>("Text_Cannon_Ball_Count").text);
        Assert.Equal(new[] { true, true, true, true, false, false }, Ticks().Take(6));

        Do("Canvas Button_Level_Options");
        // The options button toggles its panel, so a second press hides it.
        Assert.False(Shown("panel_Level_Options"));
    }

    /// <summary>
    /// Reads Toggle0 to Toggle9, one per ammo type.
    /// </summary>
    static bool[] Ticks() => Enumerable.Range(0, 10).Select(i => Get<Toggle>("Toggle" + i).isOn).ToArray();

    [Fact]
    public void BallCountStaysWithinOneAndEleven()
    {
        OpenMaker();

        // Eight increases from 5 would reach 13, but the text stops at 11; twelve decreases from
        // there stop at 1, not below.
        Do(Enumerable.Repeat("Canvas Button_Increase_CannonBall", 8).ToArray());
        Assert.Equal("11", Get<Text>("Text_Cannon_Ball_Count").text);
        Do(Enumerable.Repeat("Canvas Button_Decrease_CannonBall", 12).ToArray());
        Assert.Equal("1", Get<Text>("Text_Cannon_Ball_Count").text);
    }

    [Fact]
    public void TickedAmmoTypesStayAPrefix()
    {
        OpenMaker();

        // Ticking type 5 ticks 0 to 5, and unticking type 2 clears 2 and every type after it,
        // leaving only 0 and 1.
        Do("set Toggle5 on", "set Toggle2 off");

        Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, false }, Ticks());
    }

    [Fact]
    public void AThirtyFirstPieceIsRefused()
    {
        OpenMaker();
        // Thirty parts accepted at their default place, with no drag; none of them raises the
        // warning.
        for (int i = 0; i < 30; i++)
        {
            Do("Canvas Button_Material_Menu", "Canvas Button_Select_Material Wood,0", "Canvas Button_Accept_Placement");
        }
        Assert.False(Shown("warning_Bottom"));

        Do("Canvas Button_Material_Menu", "Canvas Button_Select_Material Stone,0", "Canvas Button_Accept_Placement");

        Assert.True(Shown("warning_Bottom"));
        // The exact warning text is matched, and the placement panel stays open, so the
        // thirty-first part is not placed.
        Assert.Equal("En fazla 30 parça ekleyebilirsin !", Get<Text>("Text[SN]").text);
        Assert.True(Shown("panel_Place_Item"));
    }

    [Fact]
    public void K3_TestNeedsASoldierThenPlaysTheCastleInTheTester()
    {
        OpenMaker();
        Do("Canvas Button_Test");
        // With no soldier placed, Test only shows this warning and does not open its dialog.
        Assert.Equal("Asker Ekle !", Get<Text>("Text[SN]").text);
        Assert.False(Shown("panel_Test"));

        Place("Soldier,0", 1440, 270);
        Do("Canvas Button_Test");
        // With a soldier the test dialog replaces the maker panel, and Accept_Quit then loads the
        // Level Tester.
        Assert.True(Shown("panel_Test") && !Shown("panel_LevelCreator"));
        Do("Canvas Button_Accept_Quit", "wait 2");

        Assert.Equal("Level Tester", Scene);
        Assert.Equal(1, Get<Game_Engine>("Canvas").enemy_Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void K3_MenuReloadsAnEmptyMakerQuitsToTheMenuOrGoesBack()
    {
        OpenMaker();
        Place("Soldier,0", 1440, 270);
        // Cancel_Exit closes the test dialog and leaves the maker as it was.
        Do("Canvas Button_Test", "Canvas Button_Cancel_Exit");
        Assert.True(Shown("panel_LevelCreator") && !Shown("panel_Test"));

        // Reload, once confirmed, loads the Level Maker anew, and the placed soldier is gone, so
        // the maker starts empty.
        Do("Canvas Button_Reload", "Canvas Button_Accept_Quit", "wait 2");
        Assert.Equal("Level Maker", Scene);
        Assert.Null(Find("Soldier0(Clone)"));

        // Quit with the same confirm button returns to the Main Menu.
        Do("Canvas Button_Quit", "Canvas Button_Accept_Quit", "wait 2");
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void ACastleMadeInTheMakerStandsInTheTesterWhereItWasPutAlsoWhenMadeWhereCommasMarkDecimals()
    {
        CultureInfo machine = CultureInfo.CurrentCulture;
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        // A culture with comma decimals and dot grouping is current while the castle is built, so
        // numbers formatted with the current culture come out with commas.
        CultureInfo.CurrentCulture = comma;
        OpenMaker();
        // The wood is dragged to (1000, 300) and turned right once, which the check below expects
        // as 45 on z.
        Do("Canvas Button_Material_Menu", "Canvas Button_Select_Material Wood,1", "touch 960 540", "touch 1000 300", "lift", "Canvas Button_Rotate_Right", "Canvas Button_Accept_Placement");
        Place("Stone,0", 1300, 200);
        // Soldier,1 is looked up below as King0(Clone).
        Place("Soldier,1", 1300, 400);
        // Two increases from 5 give 7 balls, ticking Toggle2 ticks types 0 to 2, and zoom 0.4
        // gives size 7 in the tester: 5 + 0.4 × (10 - 5).
        Do("Canvas Button_Level_Options", "Canvas Button_Increase_CannonBall", "Canvas Button_Increase_CannonBall", "set Toggle2 on", "set Slider_Zoom 0.4");
        string[] parts = { "Wood1(Clone)", "Stone0(Clone)", "King0(Clone)" };
        Transform[] made = parts.Select(p => Find(p).transform).ToArray();
        Vector3[] places = made.Select(t => t.position).ToArray();
        Vector3[] turns = made.Select(t => t.localEulerAngles).ToArray();

        Do("Canvas Button_Test", "Canvas Button_Accept_Quit");
        // Only the tester's scene load runs under the invariant culture, so a castle written with
        // commas must be read back where dots mark decimals; the machine's culture is restored
        // afterwards.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Do("wait 2");
        CultureInfo.CurrentCulture = machine;

        Assert.Equal("Level Tester", Scene);
        for (int i = 0; i < parts.Length; i++)
        {
            // Positions and angles must match exactly, not just approximately, after the round
            // trip through the level key.
            Assert.Equal(places[i], Find(parts[i]).transform.position);
            Assert.Equal(turns[i], Find(parts[i]).transform.localEulerAngles);
        }
        Assert.Equal(45f, turns[0].z, 1);
        Assert.Equal(7, Get<Game_Engine>("Canvas").ammo_Count);
        // Three ticked types are unlocked in the tester and the fourth stays locked.
        Assert.Equal(new[] { true, true, true, false }, Get<UI_Ingame>("Canvas").ammo_Lock_Status.Take(4));
        Assert.Equal(7f, Camera.main.orthographicSize);
    }

    [Fact]
    public void K4_AWonTestLevelIsUploadedWithItsNameAndListedOnTheMenu()
    {
        MakeAndTest();
        Do(Win);
        Do("set InputField_Level_Name Kale", "Canvas Record_Level_To_Server Button_Send");

        // A successful send hides its button, so the same level is not sent twice from this
        // screen.
        Assert.False(Shown("Button_Send"));
        KeyValuePair<string, object> upload = Assert.Single(Uploads());
        Dictionary<string, object> level = (Dictionary<string, object>)upload.Value;
        // The uploaded key equals the one saved under EncodedLevel, and the three counters start
        // at 0, read back as long values.
        Assert.Equal(PlayerPrefs.GetString("EncodedLevel"), level["levelKey"]);
        Assert.Equal("Kale", level["levelName"]);
        Assert.All(new[] { "like", "played", "conquered" }, field => Assert.Equal(0L, level[field]));

        BackToMenu();
        Do("Canvas Button_MainMenu_OpenSandPanel topnew");
        GameObject listed = Find("Button_Example[SN](Clone)");
        // The new upload is listed on the menu under its database key and its name.
        Assert.Equal(upload.Key, listed.transform.Find("Text_levelIndex[SN]").GetComponent<Text>().text);
        Assert.Equal("Kale", listed.transform.Find("Text_levelName[SN]").GetComponent<Text>().text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnUploadWhoseQueryFailsSaysSoAndCanBeSentAgain()
    {
        MakeAndTest();
        Do(Win);
        Engine.DatabasePath = Path.GetTempFileName();
        // A database file holding invalid JSON makes the upload's query fail.
        File.WriteAllText(Engine.DatabasePath, "not json");

        Do("set InputField_Level_Name Kale", "Canvas Record_Level_To_Server Button_Send");

        File.Delete(Engine.DatabasePath);
        // After the failure the send button is still shown beside the warning, so the player can
        // send again.
        Assert.True(Shown("Button_Send") && Shown("warning_Bottom"));
    }

    [Fact]
    public void O1_AnOnlineLevelCountsPlayedAndConqueredAndCreditsFiftyGold()
    {
        // Uploaded before Launch, so the menu list already holds level a when it opens.
        Uploaded("a");
        Launch();

        // Events captures what is sent while the level opens, where the sandbox play event is
        // expected.
        string events = Events(() => PlayOnline("topnew"));

        Assert.Equal("Level Play Online", Scene);
        Assert.Contains("level_played_sandbox", events);
        // Opening the level counts one play in the database at once, before any shot.
        Assert.Equal(1L, Level("a")["played"]);
        Do(Win);
        Assert.True(Shown("panel_Victory"));
        Assert.Equal(1L, Level("a")["conquered"]);
        // The online win credits 50 gold, saved in PlayerPrefs and shown as the score.
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("50", Get<Text>("UI_score").text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void O2_LikeHidesItsButtonAndCountsALike()
    {
        Uploaded("a");
        Launch();
        PlayOnline("topnew");

        Do("Canvas Button_Like_Level Button_Like");

        // Like hides its own button, and the database counts one like.
        Assert.False(Shown("Button_Like"));
        Assert.Equal(1L, Level("a")["like"]);
    }

    [Fact]
    public void PlayedConqueredAndLikeCountOncePerLevel()
    {
        Uploaded("a", "b");
        Launch();
        // Each round likes, wins and goes back, so a level counted twice would show 2 below.
        for (int i = 0; i < 2; i++)
        {
            PlayOnline("topnew");
            Do("Canvas Button_Like_Level Button_Like");
            Do(Win);
            BackToMenu();
        }
        // After two rounds each counter of level a is still 1.
        Assert.All(new[] { "like", "played", "conquered" }, field => Assert.Equal(1L, Level("a")[field]));

        PlayOnline("toplike");

        // A later toplike round counts b's play once and leaves a's played at 1.
        Assert.Equal(1L, Level("b")["played"]);
        Assert.Equal(1L, Level("a")["played"]);
    }
}
