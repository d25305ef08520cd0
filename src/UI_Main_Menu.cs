/*
 * Runs the main menu scene: it switches between menu panels, builds the paged level grid, runs the
 * market for left and right flag items, and loads the play or maker scene behind a progress
 * screen. All lasting state is kept in PlayerPrefs, including per-level stars and keys, gold, item
 * ownership codes and options. Start reads that state and fills the level grid and market. Every
 * frame, Update eases the scale of the language buttons and the market tab buttons. Any button
 * that changes gold, ownership or language calls Refresh_Market again so the labels match the
 * stored codes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Main_Menu : MonoBehaviour {

    // Page
    public GameObject UI_Panel_Main_Menu;
    public GameObject UI_Panel_Level_Select;
    /// <summary>
    /// Parent of the level buttons. Each child needs a Text at child 0 and a holder of four star
    /// objects at child 1.
    /// </summary>
    public GameObject UI_level_Buttons_Object;
    public GameObject UI_Panel_Market_Menu;
    /// <summary>
    /// Seconds since the market tab last changed. AnimateMarketSelectionButtons stops scaling once
    /// it reaches 2.
    /// </summary>
    float UI_Panel_Market_Anim_Timer;

    // Market Page
    public Buy_Item_Type buy_Item_Type;
    /// <summary>
    /// A single marker that Check_And_Set_Market moves under whichever slot is stored as selected.
    /// </summary>
    public GameObject UI_Panel_Market_Indicator; 
    public Text UI_Panel_Market_Gold_Text;
    public GameObject UI_Panel_Market_LeftFlag_Slider;
    public GameObject[] UI_Panel_Market_Left_Flag_Item_Slots;
    public Text[] UI_Panel_Market_Left_Flag_Item_Prices;
    public GameObject UI_Panel_Market_Left_Button;
    public GameObject UI_Panel_Market_RightFlag_Slider;
    public GameObject[] UI_Panel_Market_Right_Flag_Item_Slots;
    public Text[] UI_Panel_Market_Right_Flag_Item_Prices;
    public GameObject UI_Panel_Market_Right_Button;

    // Options Page
    public GameObject UI_Panel_Options_Menu;
    public GameObject[] UI_Buttons_Language_Buttons;
    /// <summary>
    /// Eases from 0 to 2 after a language change. Lerp clamps its factor at 1, so the scale
    /// animation finishes at 1 and the rest only pads the time.
    /// </summary>
    public float timer_UI_Buttons_Language_Buttons;
    public Slider[] UI_Slider_Options_Sounds;

    // Quit Page
    public GameObject UI_Panel_Quit_Menu;

    // Loading Page
    public GameObject UI_Panel_Loading_Page;
    public Slider loading_Slider;
    public Text loading_Progress;
    public Text loading_Info_Text;
    public string[] loading_Infos;
    public RawImage loading_RawImage;
    public Sprite[] loading_Pages;

    // Move To Level Select
    public Sprite UI_Unlocked_Level;
    public Sprite UI_Locked_Level;
    /// <summary>
    /// Zero-based page of the level grid. maxPage is the highest page the Next button will reach.
    /// </summary>
    public int page;
    public int maxPage;

    // Multi Language
    public string user_Language = "Turkish";

    public enum Buy_Item_Type {
        leftFlag,
        rightFlag
    }

    private void Start() {
        // GetString returns an empty string when the key is missing, which replaces the "Turkish"
        // default. Neither language branch then matches until a button sets a language. The
        // sliders likewise default to 0.
        user_Language = PlayerPrefs.GetString("Options_Language");
        UI_Slider_Options_Sounds[0].value = PlayerPrefs.GetFloat("Options_Voice");
        UI_Slider_Options_Sounds[1].value = PlayerPrefs.GetFloat("Options_Music");

        Set_Up_Level_Buttons();
        Refresh_Market();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.D)) {
            PlayerPrefs.DeleteAll();
        }
        UI_Language_Buttons_Animations();
        AnimateMarketSelectionButtons();
    }

    // LEVEL SELECT
    public void Set_Up_Level_Buttons() {
        for (int i = 0; i < UI_level_Buttons_Object.transform.childCount; i++) {
            // A level number is the child index plus ten per page, so child 3 on page 2 shows 23.
            // The number is used both as the label and as the suffix of every PlayerPrefs key for
            // that level.
            UI_level_Buttons_Object.transform.GetChild(i).transform.GetChild(0).gameObject.GetComponent<Text>().text = (i + (10 * page)).ToString();
            int starCount = PlayerPrefs.GetInt("Level_Point" + (i + (10 * page)).ToString());
            string encKey = PlayerPrefs.GetString("Play_Level_Encoded_Key" + (i + (10 * page)).ToString());
            print("dd:|" + (i + (10 * page)).ToString() + "|" + encKey);
            // A level opens only when it has at least one star and a stored key. Otherwise the
            // button is greyed out and cannot be clicked.
            if (starCount == 0 || encKey == string.Empty || encKey == null) {
                UI_level_Buttons_Object.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = UI_Locked_Level;
                UI_level_Buttons_Object.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = false;
            } else {
                UI_level_Buttons_Object.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = UI_Unlocked_Level;
                UI_level_Buttons_Object.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
            // All four stars are hidden first so nothing is left over from the page shown before.
            // The star count must stay between 0 and 4, because GetChild throws past the last
            // star.
            for (int i2 = 0; i2 < 4; i2++) {
                UI_level_Buttons_Object.transform.GetChild(i).transform.GetChild(1).GetChild(i2).gameObject.SetActive(false);
            }
            for (int i3 = 0; i3 < starCount; i3++) {
                UI_level_Buttons_Object.transform.GetChild(i).transform.GetChild(1).GetChild(i3).gameObject.SetActive(true);
            }
        }
    }

    public void Level_Select_Next_Page() {
        if (page < maxPage) {
            page++;
            Set_Up_Level_Buttons();
        }
    }

    public void Level_Select_Prev_Page() {
        if (page > 0) {
            page--;
            Set_Up_Level_Buttons();
        }
    }

    public void Load_Level_Button(GameObject clickedButton) {
        // The argument is the button's label object, not the button itself. Its text must parse as
        // an integer, or int.Parse throws before anything is stored.
        string buttonName = clickedButton.GetComponent<Text>().text;
        PlayerPrefs.SetInt("Selected_Level_No", int.Parse(buttonName));
        // The label is never "Level Maker", so this path always loads the Level Play scene. That
        // scene can read the chosen level from Selected_Level_No.
        StartCoroutine(Loading_Scene_Process(buttonName));
    }

    private IEnumerator Loading_Scene_Process(string lvlName) {
        UI_Panel_Loading_Page.SetActive(true);
        // A random tip is taken from the StaticField component on the object named StaticField[SN]
        // and passed through the translator. Random.Range with ints excludes the upper bound, so
        // the index stays in range.
        loading_Info_Text.text = MultiLanguage.Translate(GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos[Random.Range(0, GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos.Length)], false);
        loading_RawImage.texture = loading_Pages[Random.Range(0, loading_Pages.Length)].texture;
        loading_Slider.value = 0;
        loading_Progress.text = "0%";
        // The loading page is shown with its tip and image for one second before the scene load
        // begins.
        yield return new WaitForSeconds(1);

        AsyncOperation operation;
        if (lvlName != "Level Maker") {
            operation = SceneManager.LoadSceneAsync("Level Play");
        } else {
            operation = SceneManager.LoadSceneAsync("Level Maker");
        }

        while (!operation.isDone) {
            // Unity reports load progress only up to 0.9 until the scene activates, so the value
            // is rescaled to run from 0 to 1. For example, a raw 0.45 gives 0.5, shown as 50%.
            float progress = operation.progress / 0.9f;
            int progressPercentage = Mathf.CeilToInt(progress * 100);

            loading_Slider.value = progress;
            string prog = progressPercentage.ToString();
            loading_Progress.text = prog + "%";
            yield return null;
        }
    }

    public void UI_Button_Open_Main_Menu() {
        Open_Page(UI_Panel_Main_Menu);
    }

    public void UI_Button_Open_Level_Select_Menu() {
        Open_Page(UI_Panel_Level_Select);
    }
    public void UI_Button_Open_Options_Menu() {
        Open_Page(UI_Panel_Options_Menu);
    }
    public void UI_Button_Open_Market_Menu() {
        Open_Page(UI_Panel_Market_Menu);
    }
    public void UI_Button_Open_Quit_Menu() {
        Open_Page(UI_Panel_Quit_Menu);
    }

    public void UI_Button_Quit_Game() {
        Application.Quit();
    }

    public void UI_Button_Maker() {
        StartCoroutine(Loading_Scene_Process("Level Maker"));
    }

    /// <summary>
    /// All five menu panels are hidden before the requested one is shown, so only one is ever open.
    /// The loading page is not in this set and is left as it is.
    /// </summary>
    private void Open_Page(GameObject opening_Page) {
        UI_Panel_Main_Menu.SetActive(false);
        UI_Panel_Level_Select.SetActive(false);
        UI_Panel_Market_Menu.SetActive(false);
        UI_Panel_Quit_Menu.SetActive(false);
        UI_Panel_Options_Menu.SetActive(false);
        opening_Page.SetActive(true);
    }

    public void UI_Button_Change_Language(string language) {
        // The timer is reset only on a real change, so clicking the current language again does
        // not restart the animation.
        if (language != user_Language) {
            user_Language = language;
            timer_UI_Buttons_Language_Buttons = 0;
        }
    }

    private void UI_Language_Buttons_Animations() {
        if (timer_UI_Buttons_Language_Buttons < 2) {
            timer_UI_Buttons_Language_Buttons += 5f * Time.deltaTime;
        }

        // Button 0 belongs to Turkish and button 1 to English. The chosen one grows from 0.8 to
        // full size while the other shrinks. The language is written to PlayerPrefs on every
        // frame, not only when it changes.
        if (user_Language == "Turkish") {
            UI_Buttons_Language_Buttons[0].transform.localScale = Vector3.Lerp(Vector3.one * .8f, Vector3.one, timer_UI_Buttons_Language_Buttons);
            UI_Buttons_Language_Buttons[1].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * .8f, timer_UI_Buttons_Language_Buttons);
            PlayerPrefs.SetString("Options_Language", "Turkish");
        }
        if (user_Language == "English") {
            UI_Buttons_Language_Buttons[1].transform.localScale = Vector3.Lerp(Vector3.one * .8f, Vector3.one, timer_UI_Buttons_Language_Buttons);
            UI_Buttons_Language_Buttons[0].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * .8f, timer_UI_Buttons_Language_Buttons);
            PlayerPrefs.SetString("Options_Language", "English");
        }
    }

    public void UI_OnMusicValueChanged(GameObject go) {
        // Sets the volume of the AudioSource on the main camera's first child straight away as a
        // preview. The value is stored only when UI_Save_Options_Values runs.
        Camera.main.transform.GetChild(0).gameObject.GetComponent<AudioSource>().volume = go.GetComponent<Slider>().value;
    }

    public void UI_Save_Options_Values() {
        float v = UI_Slider_Options_Sounds[0].value;
        float m = UI_Slider_Options_Sounds[1].value;

        PlayerPrefs.SetFloat("Options_Voice", v);
        PlayerPrefs.SetFloat("Options_Music", m);

        GetComponent<MultiLanguage>().Translate_Static_Texts();
        GetComponent<MultiLanguage>().Translate_Static_RawImages();

        // After the static texts are translated, the flag is raised, and Refresh_Market runs so
        // the market labels go through Translate in the new language.
        MultiLanguage.translateAll = true;

        Refresh_Market();
    }

    // MARKET //
    public void UI_Button_Select_Market_Slot(GameObject clickedButton) {
        // Slot names are laid out as type:number:priceType, for example LF:3:G. The type prefixes
        // every ownership key, and G or M chooses a gold or store purchase.
        string[] buttonName = clickedButton.name.Split(':');
        string itemType = buttonName[0];
        string itemNumber = buttonName[1];
        string itemPriceType = buttonName[2];

        int oldItemNumber = 0;
        // Ownership codes per key are 0 not owned, 1 owned and 2 selected. Any selected item of
        // this type is first lowered to 1, and its index is kept so it can be restored if the gold
        // purchase fails.
        for (int i = 0; i < UI_Panel_Market_Left_Flag_Item_Slots.Length; i++) {
            if (PlayerPrefs.GetInt("PI_" + itemType + "_" + i.ToString()) == 2) {
                oldItemNumber = i;
                PlayerPrefs.SetInt("PI_" + itemType + "_" + i.ToString(), 1);
            }
        }
        if (PlayerPrefs.GetInt("PI_" + itemType + "_" + itemNumber) == 0) {
            if (itemPriceType == "G") {
                // A gold item costs 5000. A successful purchase takes the gold and marks the new
                // item as selected in one step.
                if (PlayerPrefs.GetInt("Gold") >= 5000) {
                    PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 5000);
                    PlayerPrefs.SetInt("PI_" + itemType + "_" + itemNumber, 2);
                    print("Item Altınla Satın Alındı: " + itemType + "|" + itemNumber);
                } else {
                    PlayerPrefs.SetInt("PI_" + itemType + "_" + oldItemNumber, 2);
                    print("Yeterli Altın yok Satın Alınamadı.");
                }
            } else if (itemPriceType == "M") {
                // A store item is handed to Monetizing_System using its full ownership key as the
                // product id.
                GameObject.Find("Monetizing[SN]").GetComponent<Monetizing_System>().BuyNonConsumable("PI_" + itemType + "_" + itemNumber);
                print("Item Satın Alınmak İstendi: " + itemType + "|" + itemNumber);
            }
        } else {
            // An item that is already owned is simply selected again. This makes it the only item
            // with code 2, because the loop above lowered the rest.
            PlayerPrefs.SetInt("PI_" + itemType + "_" + itemNumber, 2);
            print("Item Seçilmeye Çalışıldı: " + itemType + "|" + itemNumber);
        }
        Refresh_Market();
    }

    public void Refresh_Market() {
        UI_Panel_Market_Gold_Text.text = PlayerPrefs.GetInt("Gold").ToString();

        // Only the tab currently in view is refreshed. The other tab's labels update when
        // Button_Select_Market_Type switches to it.
        if (buy_Item_Type == Buy_Item_Type.leftFlag) {
            Check_And_Set_Market("LF", UI_Panel_Market_Left_Flag_Item_Slots, UI_Panel_Market_Left_Flag_Item_Prices);
        }
        if (buy_Item_Type == Buy_Item_Type.rightFlag) {
            Check_And_Set_Market("RF", UI_Panel_Market_Right_Flag_Item_Slots, UI_Panel_Market_Right_Flag_Item_Prices);
        }
    }

    private void Check_And_Set_Market(string itemType, GameObject[] itemSlots, Text[] itemPrices) {
        
        for (int i = 0; i < itemSlots.Length; i++) {
            // Unowned slots show a price that depends on the price letter in their name. Owned
            // slots show a translated select label, and the selected slot shows a translated
            // selected label.
            if (PlayerPrefs.GetInt("PI_" + itemType + "_" + i.ToString()) == 0) {
                string[] buttonName = itemSlots[i].name.Split(':');
                string itemNumber = buttonName[1];
                string itemPriceType = buttonName[2];
                if (itemPriceType == "G") {
                    itemPrices[i].text = "5000 Ç";
                } else if (itemPriceType == "M") {
                    itemPrices[i].text = "0.99$";
                }
            }
            if (PlayerPrefs.GetInt("PI_" + itemType + "_" + i.ToString()) == 1) {
                itemPrices[i].text = MultiLanguage.Translate("SEÇ!", false);
            }
            if (PlayerPrefs.GetInt("PI_" + itemType + "_" + i.ToString()) == 2) {
                // Passing false keeps the marker's local layout, and setting its local position to
                // zero centres it on the slot. If more than one slot has code 2, the last one
                // wins.
                UI_Panel_Market_Indicator.transform.SetParent(itemSlots[i].transform.GetChild(0), false);
                UI_Panel_Market_Indicator.transform.localPosition = Vector3.zero;
                itemPrices[i].text = MultiLanguage.Translate("SEÇİLDİ", false);
                print("Item Seçildi: " + itemType+ "|" + i.ToString());
            }
        }
    }

    private void AnimateMarketSelectionButtons() {
        if (UI_Panel_Market_Anim_Timer < 2) {
            UI_Panel_Market_Anim_Timer += Time.deltaTime;
            if (buy_Item_Type == Buy_Item_Type.leftFlag) {
                // The factor comes from the elapsed time, and each step eases from the current
                // scale. The chosen tab grows to 1.25 and the other returns to 1 within about a
                // second. After two seconds the scales are left alone.
                UI_Panel_Market_Left_Button.transform.localScale = Vector3.Lerp(UI_Panel_Market_Left_Button.transform.localScale, Vector3.one * 1.25f, Mathf.Clamp01(UI_Panel_Market_Anim_Timer));
                UI_Panel_Market_Right_Button.transform.localScale = Vector3.Lerp(UI_Panel_Market_Right_Button.transform.localScale, Vector3.one, Mathf.Clamp01(UI_Panel_Market_Anim_Timer));
            }

            if (buy_Item_Type == Buy_Item_Type.rightFlag) {
                UI_Panel_Market_Left_Button.transform.localScale = Vector3.Lerp(UI_Panel_Market_Left_Button.transform.localScale, Vector3.one, Mathf.Clamp01(UI_Panel_Market_Anim_Timer));
                UI_Panel_Market_Right_Button.transform.localScale = Vector3.Lerp(UI_Panel_Market_Right_Button.transform.localScale, Vector3.one * 1.25f, Mathf.Clamp01(UI_Panel_Market_Anim_Timer));
            }
        }
    }

    /// <summary>
    /// 0 selects left flags and 1 selects right flags. Any other value hides both sliders and keeps
    /// the previous type.
    /// </summary>
    public void Button_Select_Market_Type(int t) {
        UI_Panel_Market_LeftFlag_Slider.SetActive(false);
        UI_Panel_Market_RightFlag_Slider.SetActive(false);
        if (t == 0) {
            buy_Item_Type = Buy_Item_Type.leftFlag;
            UI_Panel_Market_LeftFlag_Slider.SetActive(true);
        }
        if (t == 1) {
            buy_Item_Type = Buy_Item_Type.rightFlag;
            UI_Panel_Market_RightFlag_Slider.SetActive(true);
        }
        UI_Panel_Market_Anim_Timer = 0;
        Refresh_Market();
    }

    public void Button_Restore_Purchases() {
        // Asks Monetizing_System to check its products again, which is how bought store items are
        // restored.
        GameObject.Find("Monetizing[SN]").GetComponent<Monetizing_System>().Check_Product();
    }

    /// <summary>
    /// Opens the game's social page in the system browser or app.
    /// </summary>
    public void Open_Facebook() {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
    }
}
