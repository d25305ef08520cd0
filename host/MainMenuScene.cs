// The "Main Menu" scene: just the objects, names, tags and inspector values that its scripts look up.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene in code: StaticField and the default keys first, then the Canvas with its
/// menu, language and maker scripts and their pages.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Three hints, handed to StaticField as its loading_Infos.
    /// </summary>
    public static readonly string[] LoadingInfos =
    {
        "Kuşatmadan kazandığın altınları dükkanda harcayabilirsin.",
        "Farklı bloklar için farklı gülle çeşitlerini deneyebilirsin.",
        "Demir bloklar fiziksel güçle kırılamaz!",
    };

    public static void Build()
    {
        GameObject staticField = Make.Obj("StaticField[SN]");
        StaticField field = staticField.AddComponent<StaticField>();
        field.loading_Infos = LoadingInfos;
        // CopyTo writes the twenty keys into positions 0 to 19. Levels_Default_Keys must already
        // exist with at least twenty slots, or the copy throws.
        DefaultLevels.Keys().CopyTo(field.Levels_Default_Keys, 0);

        Make.Obj("Monetizing[SN]").AddComponent<Monetizing_System>();
        Make.MainCamera(new Vector3(0, 0, -10), 5);

        GameObject canvas = Make.Obj("Canvas", null, "Canvas");
        UI_Main_Menu menu = canvas.AddComponent<UI_Main_Menu>();
        MultiLanguage language = canvas.AddComponent<MultiLanguage>();
        LevelMaker maker = canvas.AddComponent<LevelMaker>();

        // Pages
        menu.UI_Panel_Main_Menu = Make.Obj("UI_Panel_Main_Menu", canvas);
        // The version text starts empty, and a VersionTyper sits on the same object.
        Text title = Make.Text("Text_Version", menu.UI_Panel_Main_Menu, string.Empty);
        title.gameObject.AddComponent<VersionTyper>();
        menu.UI_Panel_Level_Select = Make.Hidden("UI_Panel_Level_Select", canvas);
        menu.UI_Panel_Options_Menu = Make.Hidden("UI_Panel_Options_Menu", canvas);
        menu.UI_Panel_Market_Menu = Make.Hidden("UI_Panel_Market_Menu", canvas);
        menu.UI_Panel_Quit_Menu = Make.Hidden("UI_Panel_Quit_Menu", canvas);

        // Level select: ten buttons, each with its number (child 0) and four stars (child 1)
        menu.UI_Locked_Level = Make.Art<Sprite>("Locked_Level");
        menu.UI_Unlocked_Level = Make.Art<Sprite>("Unlocked_Level");
        menu.UI_level_Buttons_Object = Make.Obj("Level_Buttons", menu.UI_Panel_Level_Select);
        // Two pages of default levels; StaticField sets it again when it starts.
        menu.maxPage = 1;
        // Creation order fixes the children: the number text is child 0 and the stars holder child
        // 1. Labels start as "0" to "9", and all four stars under each button start hidden.
        for (int i = 0; i < 10; i++)
        {
            GameObject button = Make.Obj("Level_Button" + i, menu.UI_level_Buttons_Object);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            Make.Text("Level_Text" + i, button, i.ToString());
            GameObject stars = Make.Obj("Stars" + i, button);
            for (int s = 0; s < 4; s++)
            {
                Make.Hidden("Star" + s, stars);
            }
        }

        // Options: the language buttons, the sound sliders (effects, music) and the static texts
        menu.UI_Buttons_Language_Buttons = new[] { Make.Obj("Button_Turkish", menu.UI_Panel_Options_Menu), Make.Obj("Button_English", menu.UI_Panel_Options_Menu) };
        Slider voice = Make.Slider("Slider_Voice", menu.UI_Panel_Options_Menu);
        Slider music = Make.Slider("Slider_Music", menu.UI_Panel_Options_Menu);
        // Index 0 is the effects slider and index 1 the music slider. Only music gets a change
        // hook, which passes the slider's own object to UI_OnMusicValueChanged.
        menu.UI_Slider_Options_Sounds = new[] { voice, music };
        Engine.OnChange(music, () => menu.UI_OnMusicValueChanged(music.gameObject));
        language.static_Texts = new[]
        {
            Make.Text("Text_Sound", menu.UI_Panel_Options_Menu, "SES"),
            Make.Text("Text_Music", menu.UI_Panel_Options_Menu, "MÜZİK"),
            Make.Text("Text_Shop", menu.UI_Panel_Market_Menu, "DÜKKAN"),
        };
        // Same length as static_Texts, with every entry null until something fills it.
        language.static_Texts_First_Values = new string[language.static_Texts.Length];
        // One panel pairs two title images: the Turkish one shown and the English one hidden.
        language.translate_Panel = new[]
        {
            new RawImageTranslatePanel { translated_Panels = new[] { Make.Obj("RawImage_Title_TR", menu.UI_Panel_Main_Menu), Make.Hidden("RawImage_Title_EN", menu.UI_Panel_Main_Menu) } },
        };

        // Market: gold, the left and right flag sliders with twelve slots each (0-5 for gold, 6-11 for money)
        menu.UI_Panel_Market_Gold_Text = Make.Text("Text_Gold", menu.UI_Panel_Market_Menu, "0");
        menu.UI_Panel_Market_Indicator = Make.Obj("Market_Indicator", menu.UI_Panel_Market_Menu);
        menu.UI_Panel_Market_Left_Button = Make.Obj("Button_Left_Flags", menu.UI_Panel_Market_Menu);
        menu.UI_Panel_Market_Right_Button = Make.Obj("Button_Right_Flags", menu.UI_Panel_Market_Menu);
        menu.UI_Panel_Market_LeftFlag_Slider = Make.Obj("LeftFlag_Slider", menu.UI_Panel_Market_Menu);
        // The left flag slider starts shown and the right one hidden.
        menu.UI_Panel_Market_RightFlag_Slider = Make.Hidden("RightFlag_Slider", menu.UI_Panel_Market_Menu);
        menu.UI_Panel_Market_Left_Flag_Item_Slots = MarketSlots("LF", menu.UI_Panel_Market_LeftFlag_Slider);
        menu.UI_Panel_Market_Right_Flag_Item_Slots = MarketSlots("RF", menu.UI_Panel_Market_RightFlag_Slider);
        // Prices line up with slots by index: price i is the "Price" text inside slot i.
        menu.UI_Panel_Market_Left_Flag_Item_Prices = Prices(menu.UI_Panel_Market_Left_Flag_Item_Slots);
        menu.UI_Panel_Market_Right_Flag_Item_Prices = Prices(menu.UI_Panel_Market_Right_Flag_Item_Slots);

        // Loading page, for UI_Main_Menu and LevelMaker alike
        menu.UI_Panel_Loading_Page = Make.LoadingPage("UI_Panel_Loading_Page", canvas, maker);
        menu.loading_Slider = maker.loading_Slider;
        menu.loading_Progress = maker.loading_Progress;
        menu.loading_Info_Text = maker.loading_Info_Text;
        menu.loading_RawImage = maker.loading_RawImage;
        menu.loading_Pages = maker.loading_Pages;

        // Sandbox levels, and the bottom warning
        Make.SandboxList(canvas, maker);
        Make.WarningBottom(canvas, maker);
    }

    /// <summary>
    /// Twelve slots per side, named side, index and a letter. For example, "LF:3:G" is a gold slot
    /// (0-5) and "RF:8:M" a money slot (6-11); each holds a "Flag" child.
    /// </summary>
    static GameObject[] MarketSlots(string side, GameObject slider) => Make.Many(12, i =>
    {
        GameObject slot = Make.Obj(side + ":" + i + ":" + (i < 6 ? "G" : "M"), slider);
        Make.Obj("Flag", slot);
        return slot;
    });

    /// <summary>
    /// Adds one empty "Price" text inside each slot, keeping the slots' order and count.
    /// </summary>
    static Text[] Prices(GameObject[] slots) => Make.Many(slots.Length, i => Make.Text("Price", slots[i], string.Empty));
}
