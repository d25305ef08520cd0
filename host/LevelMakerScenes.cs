// The "Level Maker" scene, and the "Level Tester" and "Level Play Online" scenes (the Level Play siege
// with the tester's send panel or the online like button): just the objects, names, tags and inspector
// values that their scripts look up.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class LevelMakerScenes
{
    public static void BuildMaker()
    {
        Make.MainCamera(new Vector3(50, 4, -20), 5);

        GameObject canvas = Make.Obj("Canvas", null, "Canvas");
        LevelMaker maker = canvas.AddComponent<LevelMaker>();
        UI_Ingame ui = canvas.AddComponent<UI_Ingame>();
        canvas.AddComponent<Game_Engine>().level_Finished = true;

        // Placing parts: the creator with its menu, the placement buttons, the material pages and the options
        maker.panel_LevelCreator = Make.Obj("panel_LevelCreator", canvas);
        maker.panel_Play_And_Menu = Make.Obj("panel_Play_And_Menu", maker.panel_LevelCreator);
        maker.panel_Place_Item = Make.Hidden("panel_Place_Item", maker.panel_LevelCreator);
        maker.panel_Material_Edit = Make.Obj("panel_Material_Edit", maker.panel_Place_Item);
        maker.panel_Material_Select = Make.Hidden("panel_Material_Select", maker.panel_LevelCreator);
        maker.panel_Soldier_Select = Make.Hidden("panel_Soldier_Select", maker.panel_Material_Select);
        maker.panel_Peasant_Select = Make.Hidden("panel_Peasant_Select", maker.panel_Material_Select);
        maker.panel_Wood_Select = Make.Hidden("panel_Wood_Select", maker.panel_Material_Select);
        maker.panel_Stone_Select = Make.Hidden("panel_Stone_Select", maker.panel_Material_Select);
        maker.panel_Iron_Select = Make.Hidden("panel_Iron_Select", maker.panel_Material_Select);
        maker.cam_Slider = Make.Slider("Slider_Zoom", maker.panel_LevelCreator);
        maker.panel_Level_Options = Make.Hidden("panel_Level_Options", maker.panel_LevelCreator);
        maker.cannon_Ball_Coun_Text = Make.Text("Text_Cannon_Ball_Count", maker.panel_Level_Options, "5");
        maker.toggles = Make.Many(10, i => Make.Obj("Toggle" + i, maker.panel_Level_Options).AddComponent<Toggle>());
        maker.toggles[0].isOn = true;
        foreach (Toggle toggle in maker.toggles)
        {
            Engine.OnChange(toggle, () => maker.Toggle_Cannon_Ball_Selection(toggle));
        }

        // The menu, and the test and quit dialogs
        maker.panel_Menu = Make.Obj("panel_Menu", canvas);
        maker.panel_Test = Make.Hidden("panel_Test", canvas);
        maker.panel_Quit = Make.Hidden("panel_Quit", canvas);

        // UI_Ingame: the first-visit info, the level name, and what its Start and Update set
        ui.Info_Panel = Make.Hidden("Info_Panel", canvas);
        ui.level_Name_Text = Make.Text("level_Name_Text", canvas, string.Empty);
        ui.options_Banner = Make.Hidden("options_Banner", canvas);
        ui.UI_Music_Ban_Icon = Make.Hidden("UI_Music_Ban_Icon", ui.options_Banner);
        ui.UI_Sound_Ban_Icon = Make.Hidden("UI_Sound_Ban_Icon", ui.options_Banner);

        // The loading page and the bottom warning
        Make.LoadingPage("UI_Panel_Loading_Page", canvas, maker);
        Make.WarningBottom(canvas, maker);

        // The parts and humans of the Level Play scene, numbered as DefaultLevels uses them
        LevelPlayScene.AddPartPrefabs(maker);
    }

    /// <summary>The tester's send panel, on the victory panel: the level's name and the send button.</summary>
    public static void AddSendPanel()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject victory = canvas.GetComponent<UI_Ingame>().panel_Victory;
        LevelMaker maker = canvas.GetComponent<LevelMaker>();
        maker.UI_Send_InputField = Make.Obj("InputField_Level_Name", victory).AddComponent<InputField>();
        Make.Obj("Button_Send", victory);
    }

    /// <summary>The online like button, on the game panel.</summary>
    public static void AddLikeButton()
    {
        Make.Obj("Button_Like", GameObject.Find("Canvas").GetComponent<UI_Ingame>().Game_Panel);
    }
}
