/*
 * Checks that remote config values fill level slots in PlayerPrefs, raise the page count and set
 * which level a slot loads, and that a single remote value replaces only its own slot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RemoteLevelsTests : GameTest
{
    [Fact]
    public void E3_remote_levels_fill_and_replace_the_slots_and_open_the_next_page()
    {
        Launch();
        // Twenty reversed defaults plus the first five give 25 keys; slot 20 gets the first
        // default key.
        string[] keys = DefaultLevels.Keys().Reverse().Concat(DefaultLevels.Keys().Take(5)).ToArray();
        Do("remote " + string.Join(" ", keys.Select((key, i) => "Level_" + i + " " + key)));

        Assert.Equal(keys[0], PlayerPrefs.GetString("Play_Level_Encoded_Key0"));
        Assert.Equal(keys[24], PlayerPrefs.GetString("Play_Level_Encoded_Key24"));
        // Twenty-five levels give pages 0 to 2, because (25 - 1) / 10 = 2.
        Assert.Equal(2, Get<UI_Main_Menu>("Canvas").maxPage);

        PlayerPrefs.SetInt("Level_Point20", 1);
        Do("Canvas UI_Button_Open_Level_Select_Menu", "Canvas Level_Select_Next_Page", "Canvas Level_Select_Next_Page");
        Assert.Equal("20", Get<Text>("Level_Text0").text);
        Assert.True(Get<Button>("Level_Button0").interactable);

        // Slot 0 on page 2 is level 20. It loads keys[20], the first default level, whose name is
        // checked below.
        Do("Canvas Load_Level_Button Level_Text0", "wait 2");
        Assert.Equal("Level Play", SceneManager.GetActiveScene().name);
        Assert.Equal(keys[20], Get<LevelMaker>("Canvas").level_Key);
        Assert.Equal("Istanbul Yolcusu Kalmasın", Get<UI_Ingame>("Canvas").level_Name_Text.text);
    }

    [Fact]
    public void A_remote_set_without_a_stored_level_keeps_it()
    {
        Launch();
        string[] keys = DefaultLevels.Keys();
        // Only slot 0 changes; slot 1 and the last slot keep their seeded keys.
        Do("remote Level_0 " + keys[1]);

        Assert.Equal(keys[1], PlayerPrefs.GetString("Play_Level_Encoded_Key0"));
        Assert.Equal(keys[1], PlayerPrefs.GetString("Play_Level_Encoded_Key1"));
        Assert.Equal(keys[19], PlayerPrefs.GetString("Play_Level_Encoded_Key19"));
    }
}
