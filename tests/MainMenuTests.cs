/*
 * These tests check the main menu scene: first-launch seeding of PlayerPrefs and events, one page
 * open at a time, level-select paging and loading, saving options, buying flags with gold or
 * through the store, sandbox level lists, and the key that clears all prefs. Each test starts the
 * game with Launch, then drives the scene through Do command strings. It then checks PlayerPrefs,
 * UI components found by name, and the active scene. The Menu and Active helpers read the live
 * Canvas state after each step.
 */
using System.Linq;
using System.Reflection;
using Firebase.Database;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Looked up again on each use, so after a scene load it returns the new Canvas component
    /// rather than a stale one.
    /// </summary>
    static UI_Main_Menu Menu => Get<UI_Main_Menu>("Canvas");

    static bool Active(string name) => Find(name).activeInHierarchy;

    [Fact]
    public void M1_first_launch_seeds_prefs_and_a_later_launch_seeds_nothing()
    {
        // A fresh temp file gives an empty prefs store, so this Launch counts as the first one.
        Engine.PrefsPath = System.IO.Path.GetTempFileName();
        string events = Events(Launch);

        Assert.Equal("Turkish", PlayerPrefs.GetString("Options_Language"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Options_Music"));
        // Flag slot states as the market test shows them: 2 is selected, 1 is owned, 0 is not
        // owned; slot 0 of each side starts selected.
        Assert.Equal(2, PlayerPrefs.GetInt("PI_LF_0"));
        Assert.Equal(2, PlayerPrefs.GetInt("PI_RF_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Point0"));
        // The first twenty seeded default keys must match DefaultLevels in order, and key 19 must
        // reach prefs as well.
        Assert.Equal(DefaultLevels.Keys(), Get<StaticField>("StaticField[SN]").Levels_Default_Keys[..20]);
        Assert.Equal(DefaultLevels.Keys()[19], PlayerPrefs.GetString("Play_Level_Encoded_Key19"));
        Assert.True(events.IndexOf("game_opened_first") < events.IndexOf("game_opened open_time_local"));
        Assert.Equal(1f, Menu.UI_Slider_Options_Sounds[0].value);
        Assert.True(Get<Button>("Level_Button0").interactable);
        Assert.False(Get<Button>("Level_Button1").interactable);
        Assert.Equal("SEÇİLDİ", Get<Text>("Price").text);
        // With ten levels per page, twenty levels give pages 0 and 1, so maxPage is (20 - 1) / 10
        // = 1.
        Assert.Equal(1, Menu.maxPage);

        // A value changed before the restart must survive, which shows that later launches do not
        // seed over existing prefs.
        PlayerPrefs.SetString("Options_Language", "English");
        NewProcess();
        events = Events(Launch);
        Assert.Equal("English", PlayerPrefs.GetString("Options_Language"));
        Assert.DoesNotContain("game_opened_first", events);
        Assert.Contains("game_opened", events);

        Engine.LoadScene("Main Menu");
        Engine.Frame();
        // After a reload of Main Menu, each persistent object must exist only once, so a reload
        // must not add a second copy.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "StaticField[SN]");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Monetizing[SN]");
    }

    [Fact]
    public void M2_each_page_opens_alone_and_quit_and_facebook_reach_the_system()
    {
        Launch();
        Do("Canvas UI_Button_Open_Options_Menu");
        Assert.True(Active("UI_Panel_Options_Menu"));
        Assert.False(Active("UI_Panel_Main_Menu"));
        // Opening Quit after Market must hide Market, so pages never stack.
        Do("Canvas UI_Button_Open_Market_Menu", "Canvas UI_Button_Open_Quit_Menu");
        Assert.True(Active("UI_Panel_Quit_Menu"));
        Assert.False(Active("UI_Panel_Market_Menu"));
        Do("Canvas UI_Button_Open_Main_Menu", "Canvas Open_Facebook");
        Assert.True(Active("UI_Panel_Main_Menu"));
        Assert.StartsWith("https://www.facebook.com/", Engine.OpenedUrl);
        Do("Canvas UI_Button_Quit_Game");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void M3_level_select_pages_within_bounds_and_loads_the_level()
    {
        Launch();
        PlayerPrefs.SetInt("Level_Point11", 3);
        // Going back from page 0 stays at 0.
        Do("Canvas UI_Button_Open_Level_Select_Menu", "Canvas Level_Select_Prev_Page");
        Assert.Equal(0, Menu.page);
        // The second Next is clamped at maxPage 1, so level 11 appears in slot 1 of page 1.
        Do("Canvas Level_Select_Next_Page", "Canvas Level_Select_Next_Page");
        Assert.Equal(1, Menu.page);
        Assert.Equal("11", Get<Text>("Level_Text1").text);
        Assert.True(Get<Button>("Level_Button1").interactable);
        Transform stars = Find("Stars1").transform;
        // Level_Point11 = 3 turns on the first three of the four star children.
        Assert.Equal(new[] { true, true, true, false }, new[] { 0, 1, 2, 3 }.Select(i => stars.GetChild(i).gameObject.activeSelf));
        // Slot 0 on page 1 is level 10, which has no point, so it stays locked even though level
        // 11 is open.
        Assert.False(Get<Button>("Level_Button0").interactable);

        Do("Canvas Load_Level_Button Level_Text1");
        Assert.Equal(11, PlayerPrefs.GetInt("Selected_Level_No"));
        Assert.True(Active("UI_Panel_Loading_Page"));
        Assert.Contains(Get<Text>("Loading_Info").text, MainMenuScene.LoadingInfos);
        // Loading takes more than one second: after one wait the scene is still Main Menu at 34%,
        // and after the next it is Level Play.
        Do("wait 1");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal("34%", Get<Text>("Loading_Progress").text);
        Do("wait 1");
        Assert.Equal("Level Play", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void M4_options_switch_language_and_save_sounds()
    {
        Launch();
        // The slider sets the music source volume at once, but the shop text stays Turkish until
        // the options are saved.
        Do("Canvas UI_Button_Open_Options_Menu", "Canvas UI_Button_Change_Language English", "set Slider_Music 0.25");
        Assert.Equal("English", PlayerPrefs.GetString("Options_Language"));
        Assert.Equal(0.25f, Camera.main.transform.GetChild(0).GetComponent<AudioSource>().volume);
        Assert.Equal("DÜKKAN", Get<Text>("Text_Shop").text);

        // Saving writes the slider value to prefs, relabels texts in English and swaps the title
        // image to the English one.
        Do("Canvas UI_Save_Options_Values");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Options_Music"));
        Assert.Equal("SHOP", Get<Text>("Text_Shop").text);
        Assert.True(Find("RawImage_Title_EN").activeSelf);
        Assert.False(Find("RawImage_Title_TR").activeSelf);
    }

    [Fact]
    public void M5_gold_buys_a_flag_and_too_little_gold_keeps_the_old_one()
    {
        Launch();
        PlayerPrefs.SetInt("Gold", 6000);
        // Gold 6000 minus the 5000 price of left flag 1 leaves 1000. Flag 1 becomes selected (2),
        // the old flag 0 drops to owned (1), and the marker moves under the new slot.
        Do("Canvas UI_Button_Open_Market_Menu", "Canvas UI_Button_Select_Market_Slot LF:1:G");
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("PI_LF_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PI_LF_0"));
        Assert.Equal("1000", Menu.UI_Panel_Market_Gold_Text.text);
        Assert.Equal("SEÇİLDİ", Menu.UI_Panel_Market_Left_Flag_Item_Prices[1].text);
        Assert.Equal("SEÇ!", Menu.UI_Panel_Market_Left_Flag_Item_Prices[0].text);
        Assert.Equal("5000 Ç", Menu.UI_Panel_Market_Left_Flag_Item_Prices[2].text);
        Assert.Same(Find("LF:1:G").transform.GetChild(0), Menu.UI_Panel_Market_Indicator.transform.parent);

        // 1000 gold is below the 5000 price, so flag 2 stays unowned and flag 1 stays selected.
        Do("Canvas UI_Button_Select_Market_Slot LF:2:G");
        Assert.Equal(0, PlayerPrefs.GetInt("PI_LF_2"));
        Assert.Equal(2, PlayerPrefs.GetInt("PI_LF_1"));
        // Choosing an owned flag selects it again without spending gold.
        Do("Canvas UI_Button_Select_Market_Slot LF:0:G");
        Assert.Equal(2, PlayerPrefs.GetInt("PI_LF_0"));
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));

        // Market type 1 shows the right-flag slider in place of the left one.
        Do("Canvas Button_Select_Market_Type 1");
        Assert.True(Active("RightFlag_Slider"));
        Assert.False(Active("LeftFlag_Slider"));
        Assert.Equal("SEÇİLDİ", Menu.UI_Panel_Market_Right_Flag_Item_Prices[0].text);
    }

    [Fact]
    public void M6_the_store_answers_unpaid_and_only_paid_or_restored_products_unlock()
    {
        Launch();
        // A store-priced slot stays locked on click; only a paid purchase unlocks it.
        Do("Canvas UI_Button_Open_Market_Menu", "Canvas UI_Button_Select_Market_Slot LF:6:M");
        Assert.Equal(0, PlayerPrefs.GetInt("PI_LF_6"));

        // Reflection reaches the private store controller and the non-public PurchaseEventArgs
        // constructor, so the test can report a paid purchase for product lf6. The flag becomes
        // owned (1) but not selected.
        IStoreController store = (IStoreController)typeof(Monetizing_System).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        ConstructorInfo paid = typeof(PurchaseEventArgs).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(Product) });
        Get<Monetizing_System>("Monetizing[SN]").ProcessPurchase((PurchaseEventArgs)paid.Invoke(new object[] { store.products.WithID("lf6") }));
        Assert.Equal(1, PlayerPrefs.GetInt("PI_LF_6"));
        Assert.Equal("SEÇ!", Menu.UI_Panel_Market_Left_Flag_Item_Prices[6].text);

        // Only products with a receipt are restored: rf7 unlocks, while rf8 stays at 0.
        typeof(Product).GetProperty("hasReceipt").SetValue(store.products.WithID("rf7"), true);
        Do("Canvas Button_Restore_Purchases");
        Assert.Equal(1, PlayerPrefs.GetInt("PI_RF_7"));
        Assert.Equal(0, PlayerPrefs.GetInt("PI_RF_8"));
    }

    [Fact]
    public void M7_sandbox_lists_levels_in_each_order_with_their_marks()
    {
        Launch();
        DatabaseReference levels = FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels");
        // Three levels that share played = 9 but differ in likes and conquered counts, so each
        // order gives a distinct list.
        levels.Child("k1").SetRawJsonValueAsync("{\"levelKey\":\"K1\",\"levelName\":\"one\",\"like\":5,\"played\":9,\"conquered\":0}");
        levels.Child("k2").SetRawJsonValueAsync("{\"levelKey\":\"K2\",\"levelName\":\"two\",\"like\":1,\"played\":9,\"conquered\":7}");
        levels.Child("k3").SetRawJsonValueAsync("{\"levelKey\":\"K3\",\"levelName\":\"three\",\"like\":3,\"played\":9,\"conquered\":1}");
        PlayerPrefs.SetInt("SBL_k3_like", 1);

        // topnew keeps key order; toplike and topconquered sort ascending by like and by
        // conquered; topunconquered leaves out k2.
        Assert.Equal(new[] { "k1", "k2", "k3" }, Listed("topnew"));
        Assert.True(Active("SandboxPanel"));
        Assert.Equal(new[] { "k2", "k3", "k1" }, Listed("toplike"));
        Assert.Equal(new[] { "k1", "k3", "k2" }, Listed("topconquered"));
        Assert.Equal(new[] { "k1", "k3" }, Listed("topunconquered"));

        // In the topunconquered list, child 2 is k3, which the player has liked, so its like mark
        // shows and its played mark stays off.
        Transform liked = Find("SandboxLevel_Button_List").transform.GetChild(2);
        Assert.Equal("three", liked.Find("Text_levelName[SN]").GetComponent<Text>().text);
        Assert.Equal("3", liked.Find("Text_like[SN]").GetComponent<Text>().text);
        Assert.True(liked.Find("RawImage_Like[SN]").gameObject.activeSelf);
        Assert.False(liked.Find("RawImage_Played[SN]").gameObject.activeSelf);

        // The first cloned entry is k1. Picking it stores its levelKey and its node key, then
        // opens the online play scene.
        Do("Canvas Button_Select_SandBox_Game Button_Example[SN](Clone)", "wait 2");
        Assert.Equal("K1", StaticField.encodedLevelOnline);
        Assert.Equal("k1", StaticField.encodedLevelOnlineIndex);
        Assert.Equal("Level Play Online", SceneManager.GetActiveScene().name);
    }

    static string[] Listed(string order)
    {
        Do("Canvas Button_MainMenu_OpenSandPanel " + order);
        Transform list = Find("SandboxLevel_Button_List").transform;
        // Child 0 of the list is not a level entry, so the keys are read from children 1 onward
        // and the array is one shorter than the child count.
        string[] keys = new string[list.childCount - 1];
        for (int i = 1; i < list.childCount; i++)
        {
            keys[i - 1] = list.GetChild(i).Find("Text_levelIndex[SN]").GetComponent<Text>().text;
        }
        return keys;
    }

    [Fact]
    public void M8_the_maker_button_loads_the_maker_and_key_D_deletes_all_prefs()
    {
        Launch();
        // The D key deletes every pref, so the seeded point and key read back as defaults.
        Do("key D");
        Assert.Equal(0, PlayerPrefs.GetInt("Level_Point0"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Play_Level_Encoded_Key0"));
        Do("Canvas UI_Button_Maker", "wait 2");
        Assert.Equal("Level Maker", SceneManager.GetActiveScene().name);
    }
}
