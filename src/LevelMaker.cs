/*
 * Builds, saves, loads and plays cannon-siege levels that are stored as one compressed text key,
 * and lists, uploads and scores shared levels in Firebase Realtime Database. Start chooses a mode
 * from the active scene's name and passes a key from PlayerPrefs or StaticField to DecodeScene,
 * which rebuilds the parts from the prefab arrays. In the editor scene, Update drags or picks
 * parts by touch, and the Button_ handlers switch panels and pause physics with Time.timeScale.
 * EncodeScene writes the layout to PlayerPrefs "EncodedLevel" before a test run. Scene changes go
 * through loading_Level_Name, Button_Accept_Quit and an async loading coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using Firebase.Database;
using Unity.IO.Compression;
using System.IO;
using System.Threading.Tasks;
using System.Globalization;


/// <summary>
/// Expects Tutorial, Mini_Info, UI_Ingame and Game_Engine on the same GameObject, because Start and
/// DecodeScene fetch them with GetComponent and use the results without null checks.
/// </summary>
public class LevelMaker : MonoBehaviour {
    public int background_Type;
    public int music_Type;
    public int decoration_Type;
    /// <summary>
    /// The Base64 key that was last decoded in Start; Record_Level_To_Server uploads this value as
    /// the level data, so in the tester scene it is the key EncodeScene stored just before.
    /// </summary>
    public string level_Key;
    public int level_No;
    public string level_Name = string.Empty;
    /// <summary>
    /// The part that is being placed or edited; while it is non-null, Update drags it instead of
    /// raycasting for a new pick, and the rotate, cancel and accept buttons act on it.
    /// </summary>
    public GameObject selected_Material;
    /// <summary>
    /// The scene Button_Accept_Quit will load; the test, reload, quit and sandbox handlers set it
    /// first, and the confirm panel only commits to it.
    /// </summary>
    public LoadingLevelName loading_Level_Name;
    public enum LoadingLevelName {mainMenu,test,levelMaker,sandBox}
    public GameObject[] prefab_Enemy;
    public GameObject[] prefab_Civil;
    public GameObject[] prefab_Wood;
    public GameObject[] prefab_Stone;
    public GameObject[] prefab_Iron;
    public GameObject panel_Test;
    public GameObject panel_Quit;
    public GameObject panel_LevelCreator;
    public GameObject panel_Material_Edit;
    public GameObject panel_Play_And_Menu;
    public GameObject panel_Place_Item;
    public GameObject panel_Material_Select;
    public GameObject panel_Soldier_Select;
    public GameObject panel_Peasant_Select;
    public GameObject panel_Wood_Select;
    public GameObject panel_Stone_Select;
    public GameObject panel_Iron_Select;
    public GameObject panel_Level_Options;
    public GameObject panel_Menu;
    public Slider cam_Slider;
    /// <summary>
    /// Cannon toggles in order; EncodeScene counts only the leading run of ones that are on, and
    /// Toggle_Cannon_Ball_Selection keeps the on toggles contiguous from index 0.
    /// </summary>
    public Toggle[] toggles;
    /// <summary>
    /// Holds the ammo count as text; the increase and decrease buttons parse and rewrite it, and
    /// EncodeScene copies the text straight into the key, so it must stay a plain integer.
    /// </summary>
    public Text cannon_Ball_Coun_Text;
    public float camZoom;
    public bool stopTime;
    public GameObject UI_Panel_Loading_Page;
    public Slider loading_Slider;
    public Text loading_Progress;
    public Text loading_Info_Text;
    public string[] loading_Infos;
    public RawImage loading_RawImage;
    public Sprite[] loading_Pages;
    public GameObject UI_Send_Button;
    public InputField UI_Send_InputField;
    public GameObject SandboxLevel_Button_List;
    public GameObject SandboxPanel;
    public GameObject warning_Bottom;
    /// <summary>
    /// Chosen by Button_MainMenu_OpenSandPanel and read by Initialize_Sandbox_Levels to pick the
    /// database query.
    /// </summary>
    public SandboxLevelListType sandbox_List_Type;

    public enum SandboxLevelListType { new50, mostLiked50, mostConquered50, unConquered50 }

    // Use this for initialization
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a scene entered while the editor
        // had time paused at 0 would otherwise start frozen.
        Time.timeScale = 1;
        // The scene name picks where the key comes from: the tester and editor read
        // "EncodedLevel", campaign play reads a per-level PlayerPrefs entry, and online play reads
        // StaticField.
        if (SceneManager.GetActiveScene().name == "Level Tester")
        {
            level_Key = PlayerPrefs.GetString("EncodedLevel");
            DecodeScene(level_Key);
        }
        else if (SceneManager.GetActiveScene().name == "Level Play")
        {
            level_No = PlayerPrefs.GetInt("Selected_Level_No");
            // Each campaign level has its own key, for example "Play_Level_Encoded_Key3" for level
            // 3, and "Selected_Level_No" chooses which one.
            level_Key = PlayerPrefs.GetString("Play_Level_Encoded_Key" + level_No.ToString());
            DecodeScene(level_Key);

            // Only level 0 opens the tutorial panel.
            if (level_No == 0)
            {
                GetComponent<Tutorial>().tutorial_Panel.SetActive(true);
            }
            // After 2 seconds the cannon's camera look point is switched to the cannon, which
            // gives the player a moment to see the decoded level first.
            Invoke("Change_Camera_Look_Point_To_Cannon", 2);
            StaticField.Event_Played_Ingame(level_No);
            GetComponent<Mini_Info>().Open_Mini_Info(level_No);
        }
        else if (SceneManager.GetActiveScene().name == "Level Maker")
        {
            level_Key = PlayerPrefs.GetString("EncodedLevel");
            // The editor help panel appears only on the first visit; the flag is set to 1 right
            // away, so later visits skip it.
            if (PlayerPrefs.GetInt("LevelMakerTutorialShowed") < 1)
            {
                GetComponent<UI_Ingame>().Info_Panel.SetActive(true);
                PlayerPrefs.SetInt("LevelMakerTutorialShowed", 1);
            }

            DecodeScene(level_Key);

        }
        else if(SceneManager.GetActiveScene().name == "Level Play Online")
        {
            // Button_Select_SandBox_Game stores this key before it loads the scene.
            level_Key = StaticField.encodedLevelOnline;
            DecodeScene(level_Key);
            // Counts one play for the chosen sandbox level; Increment_Level skips this if the
            // device has already counted a play of it.
            Increment_Level("played");
            StaticField.Event_Played_Sandbox("Sand Box Level");
        }

    }
    // Update is called once per frame
    void Update () {
        // Editor input is handled only while the creator panel is visible, so the test and quit
        // panels block dragging and picking.
        if (SceneManager.GetActiveScene().name == "Level Maker" && panel_LevelCreator.activeInHierarchy)
        {
            // The zoom maps the slider onto size 5 + 5·value, and the camera y is set to size − 1,
            // so the bottom edge of the view stays at world y = −1. For example, value 0.5 gives
            // size 7.5 and y 6.5, and 6.5 − 7.5 = −1.
            Camera.main.gameObject.GetComponent<Camera>().orthographicSize = 5 + (cam_Slider.value * 5);
            Camera.main.gameObject.transform.position = new Vector3
                (Camera.main.gameObject.transform.position.x, Camera.main.gameObject.GetComponent<Camera>().orthographicSize - 1 , Camera.main.gameObject.transform.position.z);

            if (selected_Material != null)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        // A drag moves the part only when the touch lies between 20% and 80% of
                        // the screen width; on a 1000 px wide screen that is x from 200 to 800, so
                        // touches on the side panels do not move it.
                        if (Input.GetTouch(0).position.x > Screen.width * 0.2f)
                        {
                            if (Input.GetTouch(0).position.x < Screen.width * 0.8f)
                            {
                                Vector3 touchedPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                                // z is forced to 0 so the part stays in the 2D play plane whatever
                                // depth ScreenToWorldPoint returns.
                                selected_Material.transform.localPosition = new Vector3(touchedPoint.x, touchedPoint.y, 0);
                            }
                            
                        }
                        
                    }
                }
                
            }
            else
            {
                // Picking is off while the material chooser is open, so a touch on that panel does
                // not grab a part behind it.
                if (!panel_Material_Select.activeInHierarchy)
                {
                    if (Input.touchCount > 0)
                    {
                        Camera cam = Camera.main;
                        Vector3 rayWorldPosition = cam.ScreenToWorldPoint(Input.mousePosition);
                        // A raycast with a zero direction returns the collider that contains the
                        // point itself, which turns it into a point query under the pointer.
                        RaycastHit2D hit           = Physics2D.Raycast(rayWorldPosition, Vector2.zero);
                        if (hit)
                        {
                            // Only people and building parts can be picked; picking one opens the
                            // edit panels and sets timeScale to 0, so physics holds still while it
                            // is moved.
                            if (hit.collider.tag == "Human" || hit.collider.tag == "Building_Material")
                            {
                                    selected_Material = hit.collider.gameObject;
                                    panel_Play_And_Menu.SetActive(false);
                                    panel_Place_Item.SetActive(true);
                                    panel_Material_Edit.SetActive(true);
                                    panel_Material_Select.SetActive(false);
                                    Time.timeScale = 0;
                                
                            }
                        }
                    }
                }
            }
        }
    }
    
    void Change_Camera_Look_Point_To_Cannon()
    {
        GetComponent<UI_Ingame>().cannoneers.GetComponent<CannonScript>().cam_Look_Point = CannonScript.CamLookPoint.cannon;
    }

    public void Button_Material_Menu()
    {
        // Sets time to 0 while parts are chosen, so physics is frozen the whole time the menu is
        // open.
        Time.timeScale = 0;
        panel_Material_Edit.SetActive(false);
        panel_Material_Select.SetActive(true);
        panel_Menu.SetActive(false);
    }

    public void Button_Rotate_Left()
    {
        // Humans keep their rotation; other parts turn in 45° steps about z, and the rotation is
        // rebuilt from the current Euler angles each time.
        if (selected_Material.tag != "Human")
        {
            selected_Material.transform.localRotation = Quaternion.Euler(selected_Material.transform.localEulerAngles.x, selected_Material.transform.localEulerAngles.y, selected_Material.transform.localEulerAngles.z - 45);
        }
    }

    public void Button_Rotate_Right()
    {
        if (selected_Material.tag != "Human")
        {
            selected_Material.transform.localRotation = Quaternion.Euler(selected_Material.transform.localEulerAngles.x, selected_Material.transform.localEulerAngles.y, selected_Material.transform.localEulerAngles.z + 45);
        }
    }

    public void Button_Cancel_Placement()
    {
        // Cancel destroys the selected part, so a part picked from the scene is removed too, not
        // only a newly spawned one.
        Destroy(selected_Material);
        panel_Play_And_Menu.SetActive(true);
        panel_Place_Item.SetActive(false);
        panel_Menu.SetActive(true);
        Time.timeScale = 1;
    }

    public void Button_Accept_Placement()
    {
        // The count includes the selected part, since it already exists in the scene. With 29
        // placed parts a new one makes 30 and is accepted; with 30 it makes 31, and the warning
        // shows while the part stays selected and the panels stay open.
        GameObject[] materials = GameObject.FindGameObjectsWithTag("Building_Material");
        GameObject[] humans = GameObject.FindGameObjectsWithTag("Human");
        int materialCount = materials.Length + humans.Length;

        if (materialCount > 30)
        {
            warning_Bottom.transform.Find("Text[SN]").gameObject.GetComponent<Text>().text = MultiLanguage.Translate("En fazla 30 parça ekleyebilirsin !");
            warning_Bottom.GetComponent<WarningPanel>().timer = 0;
            warning_Bottom.SetActive(true);
        }
        else
        {
            selected_Material = null;
            panel_Play_And_Menu.SetActive(true);
            panel_Place_Item.SetActive(false);
            panel_Menu.SetActive(true);
            Time.timeScale = 1;
        }
        
    }
    
    public void Button_Select_Material(string materialName)
    {
        GameObject materialType = null;
        // The argument is "Category,index", for example "Wood,2", which takes prefab_Wood[2]; an
        // unknown category leaves materialType null and nothing is spawned.
        string[] subArray = materialName.Split(char.Parse(","));
        if (subArray[0] == "Soldier")
        {
            materialType = prefab_Enemy[int.Parse(subArray[1])];
        }
        if (subArray[0] == "Civil")
        {
            materialType = prefab_Civil[int.Parse(subArray[1])];
        }
        if (subArray[0] == "Wood")
        {
            materialType = prefab_Wood[int.Parse(subArray[1])];
        }
        if (subArray[0] == "Stone")
        {
            materialType = prefab_Stone[int.Parse(subArray[1])];
        }
        if (subArray[0] == "Iron")
        {
            materialType = prefab_Iron[int.Parse(subArray[1])];
        }

        if (materialType != null)
        {
            Camera cam = Camera.main;
            // The new part spawns at the centre of the current view, at z 0, and this object is
            // moved to the same point.
            Vector3 pos = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cam.nearClipPlane));
            transform.position = pos;
            selected_Material = Instantiate(materialType, new Vector3(pos.x, pos.y, 0), Quaternion.Euler(new Vector3(0, 0, 0) ));
            panel_Play_And_Menu.SetActive(false);
            panel_Place_Item.SetActive(true);
            panel_Material_Edit.SetActive(true);
            panel_Material_Select.SetActive(false);
        }

    }
    
    public void Button_Select_Material_Menu(string matType)
    {
        // Each category shows only its own sub-panel and hides the other four; an unknown string
        // leaves all five as they are.
        if (matType == "Soldier")
        {
            panel_Soldier_Select.SetActive(true);
            panel_Peasant_Select.SetActive(false);
            panel_Wood_Select.SetActive(false);
            panel_Stone_Select.SetActive(false);
            panel_Iron_Select.SetActive(false);
        }
        if (matType == "Civil")
        {
            panel_Soldier_Select.SetActive(false);
            panel_Peasant_Select.SetActive(true);
            panel_Wood_Select.SetActive(false);
            panel_Stone_Select.SetActive(false);
            panel_Iron_Select.SetActive(false);
        }
        if (matType == "Wood")
        {
            panel_Soldier_Select.SetActive(false);
            panel_Peasant_Select.SetActive(false);
            panel_Wood_Select.SetActive(true);
            panel_Stone_Select.SetActive(false);
            panel_Iron_Select.SetActive(false);
        }
        if (matType == "Stone")
        {
            panel_Soldier_Select.SetActive(false);
            panel_Peasant_Select.SetActive(false);
            panel_Wood_Select.SetActive(false);
            panel_Stone_Select.SetActive(true);
            panel_Iron_Select.SetActive(false);
        }
        if (matType == "Iron")
        {
            panel_Soldier_Select.SetActive(false);
            panel_Peasant_Select.SetActive(false);
            panel_Wood_Select.SetActive(false);
            panel_Stone_Select.SetActive(false);
            panel_Iron_Select.SetActive(true);
        }
    }

    /// <summary>
    /// Each part becomes eleven "#" fields (type, number, position x y z, rotation x y z, scale x y
    /// z) followed by "|", for example "Wood#2#1.5#0#0#0#0#45#1#1#1|". The settings follow, split
    /// by "?": ammo text, camera size, cannon count, name, background, music and decoration. The
    /// result is compressed into PlayerPrefs "EncodedLevel".
    /// </summary>
    void EncodeScene()
    {
        string decodedLevel             = null;
        string decodedMaterials         = null;
        float cameraSizeY           = 0;
        int selectedCannonCount     = 0;
        
        GameObject[] materials          = GameObject.FindGameObjectsWithTag("Building_Material");
        GameObject[] humans             = GameObject.FindGameObjectsWithTag("Human");
        
        for (int i = 0; i < materials.Length; i++)
        {
            string material_String              = null;
            string material_Type_String         = null;
            int material_Type_Int               = 0;
            // The enum value chooses the type word that DecodeScene matches; a value outside wood,
            // stone and iron leaves it null, which adds an empty type that DecodeScene ignores.
            if (materials[i].GetComponent<Building_Part>().material_Type == Building_Part.MaterialType.wood)
            {
                material_Type_String            = "Wood";
            }
            if (materials[i].GetComponent<Building_Part>().material_Type == Building_Part.MaterialType.stone)
            {
                material_Type_String            = "Stone";
            }
            if (materials[i].GetComponent<Building_Part>().material_Type == Building_Part.MaterialType.iron)
            {
                material_Type_String            = "Iron";
            }

            material_Type_Int                   = materials[i].GetComponent<Building_Part>().material_No;

            Vector3 levelMaterial_Position      = materials[i].transform.localPosition;
            Vector3 levelMaterial_Rotation      = materials[i].transform.localEulerAngles;
            Vector3 levelMaterial_Scale         = materials[i].transform.localScale;

            // InvariantCulture keeps '.' as the decimal mark on every device locale, which matches
            // the InvariantCulture parsing in DecodeScene.
            material_String = material_Type_String  + "#" + material_Type_Int.ToString() + "#" +
                              levelMaterial_Position.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Position.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Position.z.ToString(CultureInfo.InvariantCulture) + "#" +
                              levelMaterial_Rotation.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Rotation.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Rotation.z.ToString(CultureInfo.InvariantCulture) + "#" +
                              levelMaterial_Scale.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Scale.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Scale.z.ToString(CultureInfo.InvariantCulture);
            
            // Each entry ends with '|', so the material section has a trailing separator that
            // DecodeScene's loop bound skips.
            decodedMaterials += material_String + "|";
        }

        for (int i = 0; i < humans.Length; i++)
        {
            string material_String              = null;
            string material_Type_String         = null;
            int material_Type_Int               = 0;
            if (humans[i].GetComponent<Enemy_Script>().enemy_Type == Enemy_Script.EnemyType.civil)
            {
                material_Type_String            = "Civil";
            }
            if (humans[i].GetComponent<Enemy_Script>().enemy_Type == Enemy_Script.EnemyType.soldier)
            {
                material_Type_String            = "Soldier";
            }
            if (humans[i].GetComponent<Enemy_Script>().enemy_Type == Enemy_Script.EnemyType.king)
            {
                material_Type_String            = "King";
            }
            material_Type_Int                   = humans[i].GetComponent<Enemy_Script>().material_No;

            

            Vector3 levelMaterial_Position      = humans[i].transform.localPosition;
            Vector3 levelMaterial_Rotation      = humans[i].transform.localEulerAngles;
            Vector3 levelMaterial_Scale         = humans[i].transform.localScale;

            material_String = material_Type_String + "#" + material_Type_Int.ToString() + "#" +
                              levelMaterial_Position.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Position.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Position.z.ToString(CultureInfo.InvariantCulture) + "#" +
                              levelMaterial_Rotation.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Rotation.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Rotation.z.ToString(CultureInfo.InvariantCulture) + "#" +
                              levelMaterial_Scale.x.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Scale.y.ToString(CultureInfo.InvariantCulture) + "#" + levelMaterial_Scale.z.ToString(CultureInfo.InvariantCulture);

            decodedMaterials += material_String + "|";
        }

        // Counting stops at the first toggle that is off, so toggles [on, on, off, on] give 2.
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].isOn)
            {
                selectedCannonCount++;
            }
            else
            {
                break;
            }
        }

        cameraSizeY = Camera.main.GetComponent<Camera>().orthographicSize;

        string _level_Name;
        // A layout saved from the tester scene is named "Tester"; in any other scene it uses
        // level_Name.
        if (SceneManager.GetActiveScene().name == "Level Tester")
        {
            _level_Name = "Tester";
        }
        else
        {
            _level_Name = level_Name;
        }

        // Exactly eight '?' sections are written, the minimum DecodeScene accepts; changing their
        // order or number needs the same change in DecodeScene.
        decodedLevel = decodedMaterials + "?" + cannon_Ball_Coun_Text.text + "?" + cameraSizeY.ToString(CultureInfo.InvariantCulture) + "?" + selectedCannonCount + "?" + _level_Name + "?" + background_Type + "?" + music_Type + "?" + decoration_Type;

        string encodedLevel = Compress(decodedLevel);
        PlayerPrefs.SetString("EncodedLevel", encodedLevel);
    }

    void DecodeScene(string encoded)
    {
        // A missing or empty key leaves the scene as built, which is how the editor opens empty
        // after reload clears "EncodedLevel".
        if (encoded == string.Empty || encoded == null)
        {
            return;
        }
        // Only the two empty checks return quietly; text that is not valid Base64 makes Decompress
        // throw.
        encoded = Decompress(encoded);
        string[] encodedLevelSubs           = encoded.Split(char.Parse("?"));
        // A string with fewer than eight sections adds nothing and changes no camera or ammo
        // setting.
        if (encodedLevelSubs.Length < 8)
        {
            return;
        }
        string[] decodedMaterials           = encodedLevelSubs[0].Split(char.Parse("|"));
        int ammoCount                       = int.Parse(encodedLevelSubs[1]);
        float cameraSize                    = float.Parse(encodedLevelSubs[2], CultureInfo.InvariantCulture);
        int selectedCannonCount             = int.Parse(encodedLevelSubs[3]);
        string levelName                    = encodedLevelSubs[4];
        int background_Type                 = int.Parse(encodedLevelSubs[5]);
        int music_Type                      = int.Parse(encodedLevelSubs[6]);
        int decoration_Type                 = int.Parse(encodedLevelSubs[7]);

        // Stopping at Length − 1 drops the empty element after the final '|'; an empty layout
        // splits into one empty string, so the loop runs zero times.
        for (int i = 0; i < decodedMaterials.Length - 1; i++)
        {
            string[] materialProperties = decodedMaterials[i].Split(char.Parse("#"));
            // Entries with fewer than eleven fields are skipped, so one damaged part does not stop
            // the rest from loading.
            if (materialProperties.Length < 11)
            {
                continue;
            }
            string materialType         = materialProperties[0];
            int materialNo              = int.Parse(materialProperties[1]);
            Vector3 materialPosition     = new Vector3(float.Parse(materialProperties[2], CultureInfo.InvariantCulture), float.Parse(materialProperties[3], CultureInfo.InvariantCulture), float.Parse(materialProperties[4], CultureInfo.InvariantCulture));
            Vector3 materialRotation     = new Vector3(float.Parse(materialProperties[5], CultureInfo.InvariantCulture), float.Parse(materialProperties[6], CultureInfo.InvariantCulture), float.Parse(materialProperties[7], CultureInfo.InvariantCulture));
            Vector3 materialScale        = new Vector3(float.Parse(materialProperties[8], CultureInfo.InvariantCulture), float.Parse(materialProperties[9], CultureInfo.InvariantCulture), float.Parse(materialProperties[10], CultureInfo.InvariantCulture));
            if (materialType == "Wood")
            {
                Instantiate_Part(prefab_Wood, materialNo, materialPosition, materialRotation);
            }
            else if (materialType == "Stone")
            {
                Instantiate_Part(prefab_Stone, materialNo, materialPosition, materialRotation);
            }
            else if (materialType == "Iron")
            {
                Instantiate_Part(prefab_Iron, materialNo, materialPosition, materialRotation);
            }
            else if (materialType == "Civil")
            {
                Instantiate_Part(prefab_Civil, materialNo, materialPosition, materialRotation);
            }
            else if (materialType == "Soldier" || materialType == "King")
            {
                // King entries are built from prefab_Enemy with their stored number, the same
                // array soldiers use.
                Instantiate_Part(prefab_Enemy, materialNo, materialPosition, materialRotation);
            }
        }

        Camera.main.GetComponent<Camera>().orthographicSize   = cameraSize;
        
        // The ammo count, star thresholds, cannon locks and visible ammo are set up only in play
        // and test scenes, not in the editor.
        if (SceneManager.GetActiveScene().name != "Level Maker")
        {
            GetComponent<Game_Engine>().ammo_Count               = ammoCount;
            // Both thresholds use integer division: ammo 10 gives 10 / 3 = 3 and 3 × 2 = 6, so the
            // vector is (3, 6).
            int zero_Star                                       = Mathf.RoundToInt(ammoCount / 3);
            int one_Star                                        = Mathf.RoundToInt(ammoCount / 3) * 2;
            GetComponent<Game_Engine>().ammo_Star_Point          = new Vector2(zero_Star, one_Star);
            if (cannon_Ball_Coun_Text != null)
            {
                cannon_Ball_Coun_Text.text = ammoCount.ToString();
            }

            // Marks the first selectedCannonCount entries of ammo_Lock_Status, for example indices
            // 0 and 1 for a count of 2.
            for (int i = 0; i < selectedCannonCount; i++)
            {
                GetComponent<UI_Ingame>().ammo_Lock_Status[i] = true;
            }

            GameObject cannoneers = GameObject.FindGameObjectWithTag("Cannoneers");
            Transform ammoTransform = cannoneers.GetComponent<CannonScript>().ammo.transform;
            // Turns on the first ammoCount − 1 ammo children, limited by how many children exist;
            // ammo 5 turns on four.
            for (int i = 0; i < ammoCount - 1 && i < ammoTransform.childCount; i++)
            {
                ammoTransform.GetChild(i).gameObject.SetActive(true);
            }
        }
        // The stored name goes through MultiLanguage.Translate before it is shown.
        if (GetComponent<UI_Ingame>().level_Name_Text != null)
        {
            GetComponent<UI_Ingame>().level_Name_Text.text = MultiLanguage.Translate(levelName);
        }

    }

    private void Instantiate_Part(GameObject[] prefabs, int no, Vector3 position, Vector3 rotation)
    {
        // Part numbers come from the key, so an index outside the array, or a null array, is
        // skipped rather than throwing.
        if (prefabs != null && no >= 0 && no < prefabs.Length)
        {
            Instantiate(prefabs[no], position, Quaternion.Euler(rotation));
        }
    }

    public void Button_Test()
    {

        GameObject[] humans = GameObject.FindGameObjectsWithTag("Human");
        int enemyCount = 0;
        // Only soldiers and kings count as enemies; civilians alone are not enough for a test run.
        for (int i = 0; i < humans.Length; i++)
        {
            if (humans[i].GetComponent<Enemy_Script>().enemy_Type == Enemy_Script.EnemyType.soldier ||
                humans[i].GetComponent<Enemy_Script>().enemy_Type == Enemy_Script.EnemyType.king)
            {
                enemyCount++;
            }
        }

        if (enemyCount>0)
        {
            // The key is written here, but the tester scene loads only once Button_Accept_Quit is
            // confirmed on the test panel.
            EncodeScene();
            panel_Test.SetActive(true);
            panel_Quit.SetActive(false);
            panel_Menu.SetActive(false);
            panel_LevelCreator.SetActive(false);
            loading_Level_Name = LoadingLevelName.test;
        }
        else
        {
            warning_Bottom.transform.Find("Text[SN]").gameObject.GetComponent<Text>().text = MultiLanguage.Translate("Asker Ekle !");
            warning_Bottom.GetComponent<WarningPanel>().timer = 0;
            warning_Bottom.SetActive(true);
            Debug.Log("Düşman Yok!");
        }
        
    }

    public void Button_Reload()
    {
        panel_Test.SetActive(false);
        panel_Quit.SetActive(true);
        panel_Menu.SetActive(false);
        panel_LevelCreator.SetActive(false);
        loading_Level_Name = LoadingLevelName.levelMaker;
    }

    public void Button_Quit()
    {
        panel_Test.SetActive(false);
        panel_Quit.SetActive(true);
        panel_Menu.SetActive(false);
        panel_LevelCreator.SetActive(false);
        loading_Level_Name = LoadingLevelName.mainMenu;
    }

    public void Button_Cancel_Exit()
    {
        panel_Test.SetActive(false);
        panel_Quit.SetActive(false);
        panel_Menu.SetActive(true);
        panel_LevelCreator.SetActive(true);
    }

    public void Button_Accept_Quit()
    {
        

        if (loading_Level_Name == LoadingLevelName.levelMaker)
        {
            // Clearing "EncodedLevel" makes the reloaded editor start with an empty layout,
            // because Start finds the key empty.
            PlayerPrefs.SetString("EncodedLevel", string.Empty);
            LoadLevel("Level Maker");
        }
        else if (loading_Level_Name == LoadingLevelName.test)
        {
            // The tester scene decodes the "EncodedLevel" that Button_Test just wrote.
            LoadLevel("Level Tester");
        }
        else if (loading_Level_Name == LoadingLevelName.mainMenu)
        {
            LoadLevel("Main Menu");
        }
        else if(loading_Level_Name == LoadingLevelName.sandBox)
        {
            LoadLevel("Level Play Online");
        }
    }

    void LoadLevel(string levelName)
    {
        StartCoroutine(Loading_Scene_Process(levelName));
    }

    IEnumerator Loading_Scene_Process(string lvlName)
    {
        UI_Panel_Loading_Page.SetActive(true);
        // A random loading tip is taken from the StaticField object's list (Random.Range with ints
        // excludes the upper bound) and translated, and a random background image is shown.
        loading_Info_Text.text = MultiLanguage.Translate(GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos[Random.Range(0, GameObject.Find("StaticField[SN]").GetComponent<StaticField>().loading_Infos.Length)]);
        loading_RawImage.texture = loading_Pages[Random.Range(0, loading_Pages.Length)].texture;
        loading_Slider.value = 0;
        loading_Progress.text = "0%";
        yield return new WaitForSeconds(1f);

        AsyncOperation operation = SceneManager.LoadSceneAsync(lvlName);

        while (!operation.isDone)
        {
            // AsyncOperation.progress stops at 0.9 until activation, so dividing by 0.9 scales it
            // to 0–1; progress 0.45 shows 0.5 on the slider and "50%".
            float progress = operation.progress / 0.9f;
            int x = Mathf.CeilToInt(progress*100);
            loading_Slider.value = progress;
            string prog = x.ToString();
            loading_Progress.text = prog + "%";

            yield return null;
        }
    }

    public void Button_Level_Options()
    {
        // Each press flips the options panel between open and closed.
        if (panel_Level_Options.activeInHierarchy)
        {
            panel_Level_Options.SetActive(false);
        }
        else
        {
            panel_Level_Options.SetActive(true);
        }
    }

    public void Button_Increase_CannonBall()
    {
        int cannonCount = int.Parse(cannon_Ball_Coun_Text.text);
        // Ammo stays between 1 and 11; a press at either limit changes nothing.
        if (cannonCount<11)
        {
            cannonCount++;
            cannon_Ball_Coun_Text.text = cannonCount.ToString();
        }
    }

    public void Button_Decrease_CannonBall()
    {
        int cannonCount = int.Parse(cannon_Ball_Coun_Text.text);
        // The same range applies here, so ammo never drops below 1.
        if (cannonCount>1)
        {
            cannonCount--;
            cannon_Ball_Coun_Text.text = cannonCount.ToString();
        }
    }

    public void Toggle_Cannon_Ball_Selection(Toggle t)
    {
        int toggle_No = 0;
        // Finds the index of the toggle that changed; a toggle not in the array leaves the index
        // at 0.
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i] == t)
            {
                toggle_No = i;
                break;
            }
        }

        // Turning on toggle 2 of five turns on 0–2 and turns off 3–4. Turning one off clears every
        // later toggle and keeps earlier ones, so the on toggles always form a leading run.
        if (t.isOn)
        {
            for (int i = 0; i < toggles.Length; i++)
            {
                if (i <= toggle_No)
                {
                    toggles[i].isOn = true;
                }
                else
                {
                    toggles[i].isOn = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < toggles.Length; i++)
            {
                if (i > toggle_No)
                {
                    toggles[i].isOn = false;
                }
            }
        }
        
    }

    public void Button_MainMenu_OpenSandPanel(string sortType)
    {
        // An unrecognised sort string keeps the previous list type.
        if (sortType == "topnew")
        {
            sandbox_List_Type = SandboxLevelListType.new50;
        }
        if (sortType == "toplike")
        {
            sandbox_List_Type = SandboxLevelListType.mostLiked50;
        }
        if (sortType == "topconquered")
        {
            sandbox_List_Type = SandboxLevelListType.mostConquered50;
        }
        if (sortType == "topunconquered")
        {
            sandbox_List_Type = SandboxLevelListType.unConquered50;
        }

        // Old buttons are removed before the panel opens and the new query starts, so results from
        // two lists do not pile up.
        Button_Empty_SandboxGame();
        SandboxPanel.SetActive(true);
        Initialize_Sandbox_Levels();
    }

    void Initialize_Sandbox_Levels()
    {
        // Every query runs its continuation on the current synchronization context, so
        // Prepare_Sandbox_Levels can create UI objects from the main thread. A failed query shows
        // nothing.
        int levelCount = 50;
        if (sandbox_List_Type == SandboxLevelListType.new50)
        {
            // Without an order, the query sorts by key; Firebase push keys sort by creation time,
            // so the last 50 are the newest levels.
            FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").LimitToLast(levelCount).GetValueAsync().ContinueWith(task2 =>
            {
                if (task2.IsFaulted)
                {
                }
                else if (task2.IsCompleted)
                {
                    Debug.Log("success" + task2.Result.ChildrenCount);
                    DataSnapshot snapshot = task2.Result;
                    Prepare_Sandbox_Levels(snapshot);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        if (sandbox_List_Type == SandboxLevelListType.mostLiked50)
        {
            // Firebase sorts ascending, so the last 50 by "like" are the 50 most-liked levels.
            FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").OrderByChild("like").LimitToLast(levelCount).GetValueAsync().ContinueWith(task2 =>
            {
                if (task2.IsFaulted)
                {
                }
                else if (task2.IsCompleted)
                {
                    Debug.Log("success" + task2.Result.ChildrenCount);
                    DataSnapshot snapshot = task2.Result;
                    Prepare_Sandbox_Levels(snapshot);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        if (sandbox_List_Type == SandboxLevelListType.mostConquered50)
        {
            FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").OrderByChild("conquered").LimitToLast(levelCount).GetValueAsync().ContinueWith(task2 =>
            {
                if (task2.IsFaulted)
                {
                }
                else if (task2.IsCompleted)
                {
                    Debug.Log("success" + task2.Result.ChildrenCount);
                    DataSnapshot snapshot = task2.Result;
                    Prepare_Sandbox_Levels(snapshot);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        if (sandbox_List_Type == SandboxLevelListType.unConquered50)
        {
            // Returns every level whose "conquered" value is at most 1, with no limit on the
            // count.
            FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").OrderByChild("conquered").EndAt(1).GetValueAsync().ContinueWith(task2 =>
            {
                if (task2.IsFaulted)
                {
                }
                else if (task2.IsCompleted)
                {
                    Debug.Log("success" + task2.Result.ChildrenCount);
                    DataSnapshot snapshot = task2.Result;
                    Prepare_Sandbox_Levels(snapshot);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    void Prepare_Sandbox_Levels(DataSnapshot snapshot)
    {
        if (snapshot == null)
        {
            print("fail value null");
            return;
        }
        print("successs" + snapshot.ChildrenCount);

        // A hidden template button is found by name and cloned once for each level, and the clones
        // are placed under its parent.
        GameObject button_Example = SandboxLevel_Button_List.transform.Find("Button_Example[SN]").gameObject;
        int levelCount = int.Parse(snapshot.ChildrenCount.ToString());
        // Each row is 200 units tall, and the list's RectTransform is sized to hold them all.
        float rekt_Height = levelCount * 200;
        SandboxLevel_Button_List.GetComponent<RectTransform>().sizeDelta = new Vector2(100, rekt_Height);
        Dictionary<string, object> dictionary = snapshot.Value as Dictionary<string, object>;
        int i = 0;
        foreach (KeyValuePair<string, object> pair in dictionary)
        {
            GameObject button = Instantiate(button_Example);
            button.transform.SetParent(button_Example.transform.parent);
            // Rows go down from the top: with 3 levels the height is 600 and the rows sit at y
            // 200, 0 and −200.
            button.transform.localPosition = new Vector3(0,(rekt_Height/2) - 100 - (i * 200) , 0);
            button.transform.localScale = Vector3.one;
            button.SetActive(true);
            button.transform.Find("Text_levelIndex[SN]").gameObject.GetComponent<Text>().text = pair.Key;
            
            Dictionary<string, object> _dictionary = pair.Value as Dictionary<string, object>;
            // Only the levelName, like and levelKey fields are copied into the row's texts; the
            // levelKey text holds the encoded level that is loaded later.
            foreach (KeyValuePair<string, object> _pair in _dictionary)
            {
                if (_pair.Key == "levelName")
                {
                    button.transform.Find("Text_levelName[SN]").gameObject.GetComponent<Text>().text = _pair.Value.ToString();
                }
                if (_pair.Key == "like")
                {
                    Debug.Log("Likee " + _pair.Value.ToString());
                    button.transform.Find("Text_like[SN]").gameObject.GetComponent<Text>().text = _pair.Value.ToString();
                }
                if (_pair.Key == "levelKey")
                {
                    button.transform.Find("Text_levelKey[SN]").gameObject.GetComponent<Text>().text = _pair.Value.ToString();
                }

            }
            // Local "SBL_<key>_..." flags, set by Increment_Level, show whether this device has
            // liked, played or conquered the level.
            if (PlayerPrefs.GetInt("SBL_" + pair.Key + "_like") > 0)
            {
                button.transform.Find("RawImage_Like[SN]").gameObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt("SBL_" + pair.Key + "_played") > 0)
            {
                button.transform.Find("RawImage_Played[SN]").gameObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt("SBL_" + pair.Key + "_conquered") > 0)
            {
                button.transform.Find("RawImage_Conquered[SN]").gameObject.SetActive(true);
            }

                i++;
        }
    }

    public void Button_Select_SandBox_Game(GameObject clickedButton)
    {
        // The row's hidden texts carry the encoded level and its database key, which were filled
        // in by Prepare_Sandbox_Levels.
        string _levelKey   = clickedButton.transform.Find("Text_levelKey[SN]").GetComponent<Text>().text;
        string _levelIndex = clickedButton.transform.Find("Text_levelIndex[SN]").GetComponent<Text>().text; 
        // Start in the online scene decodes encodedLevelOnline, and Increment_Level uses
        // encodedLevelOnlineIndex as the database child key.
        StaticField.encodedLevelOnline = _levelKey;
        StaticField.encodedLevelOnlineIndex = _levelIndex;
        loading_Level_Name = LoadingLevelName.sandBox;
        Button_Accept_Quit();
    }

    /// <summary>
    /// Sandbox butonları oluşturmadan önce önceki oluşturulan lvl buttonlarını siler
    /// </summary>
    public void Button_Empty_SandboxGame()
    {
        // Child 0 is kept. Destroy takes effect at the end of the frame, so childCount and the
        // indices stay fixed while the loop runs.
        for (int i = 1; i < SandboxLevel_Button_List.transform.childCount; i++)
        {
            if (SandboxLevel_Button_List.transform.GetChild(i).gameObject != null)
            {
                Destroy(SandboxLevel_Button_List.transform.GetChild(i).gameObject);
            } 
        }
    }

    public void Record_Level_To_Server(GameObject RT)
    {
        // The send control is hidden while the request runs and is shown again only on failure, so
        // after a successful send it stays hidden.
        RT.SetActive(false);

        DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference;
        FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").GetValueAsync().ContinueWith(task =>
        {
            // The continuation runs on the main thread, so the warning panel and RT can be changed
            // here safely.
            if (task.IsFaulted)
            {
                Debug.Log("ERROR" + task.Exception);
                warning_Bottom.transform.Find("Text[SN]").gameObject.GetComponent<Text>().text = MultiLanguage.Translate("Bir hata oluştu. İnternet?");
                warning_Bottom.GetComponent<WarningPanel>().timer = 0;
                warning_Bottom.SetActive(true);
                RT.SetActive(true);
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;
                // Push creates a new unique child key, so each upload adds a new entry and never
                // overwrites an existing one.
                string key = reference.Child("SandboxLevels").Push().Key;
                // Holds level_Key, the name typed into the input field, and three zero numbers;
                // JsonUtility turns it into the raw JSON written under the new key.
                RecordLevelToServer _rLTS = new RecordLevelToServer(level_Key, UI_Send_InputField.text, 0, 0, 0);
                string json = JsonUtility.ToJson(_rLTS);
                print(json);
                reference.Child("SandboxLevels").Child(key).SetRawJsonValueAsync(json);
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void Button_Like_Level(GameObject l)
    {
        // The like button is hidden straight away; Increment_Level still skips the increment if
        // this device has already liked the level.
        l.SetActive(false);
        Increment_Level("like");

    }

    public void Increment_Level(string type)
    {
        // Works on the sandbox level chosen last; with no level chosen, or a null type, nothing
        // happens. Type strings other than the three handled ones do nothing.
        string levelIndx = StaticField.encodedLevelOnlineIndex;
        if (type == null || levelIndx == null)
        {
            return;
        }
        if (type == "like")
        {
            // Each counter is read from the level node and written back as the read value + 1 (a
            // like count of 4 becomes 5), and the local flag is set only after that write is
            // issued, so a failed read can be tried again later.
            if (PlayerPrefs.GetInt("SBL_" + levelIndx + "_like") < 1)
            {
                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).GetValueAsync().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Debug.Log("ERROR" + task.Exception);
                    }
                    else if (task.IsCompleted)
                    {
                        DataSnapshot snapshot = task.Result;
                        Dictionary<string, object> dictionary = snapshot.Value as Dictionary<string, object>;
                        foreach (KeyValuePair<string, object> pair in dictionary)
                        {
                            if (pair.Key == "like")
                            {

                                int _likevalue = int.Parse(pair.Value.ToString()) + 1;
                                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).Child("like").SetValueAsync(_likevalue);
                                PlayerPrefs.SetInt("SBL_" + levelIndx + "_like", 1);
                            }
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                return;
            }

        }
        if (type == "played")
        {
            if (PlayerPrefs.GetInt("SBL_" + levelIndx + "_played") < 1)
            {
                // Same read-and-add-one flow for the "played" counter, called from Start in the
                // online scene.
                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).GetValueAsync().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Debug.Log("ERROR" + task.Exception);
                    }
                    else if (task.IsCompleted)
                    {
                        DataSnapshot snapshot = task.Result;
                        Dictionary<string, object> dictionary = snapshot.Value as Dictionary<string, object>;
                        foreach (KeyValuePair<string, object> pair in dictionary)
                        {
                            if (pair.Key == "played")
                            {

                                int _value = int.Parse(pair.Value.ToString()) + 1;
                                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).Child("played").SetValueAsync(_value);
                                PlayerPrefs.SetInt("SBL_" + levelIndx + "_played", 1);
                            }
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                return;
            }
        }
        if (type == "conquered")
        {
            if (PlayerPrefs.GetInt("SBL_" + levelIndx + "_conquered") < 1)
            {
                // Same flow for the "conquered" counter.
                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).GetValueAsync().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Debug.Log("ERROR" + task.Exception);
                    }
                    else if (task.IsCompleted)
                    {
                        DataSnapshot snapshot = task.Result;
                        Dictionary<string, object> dictionary = snapshot.Value as Dictionary<string, object>;
                        foreach (KeyValuePair<string, object> pair in dictionary)
                        {
                            if (pair.Key == "conquered")
                            {

                                int _value = int.Parse(pair.Value.ToString()) + 1;
                                FirebaseDatabase.DefaultInstance.GetReference("SandboxLevels").Child(levelIndx).Child("conquered").SetValueAsync(_value);
                                PlayerPrefs.SetInt("SBL_" + levelIndx + "_conquered", 1);
                            }
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                return;
            }
        }
        


    }


    #region zip
    public static string Compress(string text)
    {
        // The text is UTF-8 encoded and gzip-compressed. The original byte length is written in
        // front as 4 bytes in platform byte order, and the whole buffer is Base64-encoded so it
        // fits in PlayerPrefs and the database.
        byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
        MemoryStream ms = new MemoryStream();
        // leaveOpen is true, so disposing the gzip stream flushes its last block without closing
        // ms, and ms can still be read below.
        using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
        {
            zip.Write(buffer, 0, buffer.Length);
        }

        // Rewinds to the start, because writing left the position at the end of the compressed
        // data.
        ms.Position = 0;

        byte[] compressed = new byte[ms.Length];
        ms.Read(compressed, 0, compressed.Length);

        // Layout: bytes 0–3 hold the uncompressed length, and the gzip data starts at byte 4; a
        // 120-byte text gives a 4-byte header holding 120, then the compressed bytes.
        byte[] gzBuffer = new byte[compressed.Length + 4];
        System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
        System.Buffer.BlockCopy(System.BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
        return System.Convert.ToBase64String(gzBuffer);
    }

    public static string Decompress(string compressedText)
    {
        // Reverses Compress. Base64 is decoded, and buffers shorter than the 4-byte header or
        // headers with a negative length throw FormatException, which DecodeScene does not catch.
        byte[] gzBuffer = System.Convert.FromBase64String(compressedText);
        if (gzBuffer.Length < 4)
        {
            throw new System.FormatException("Invalid level data.");
        }
        using (MemoryStream ms = new MemoryStream(2000))
        {
            // The header length caps how many bytes are read, so the output never grows past the
            // stated size.
            int msgLength = System.BitConverter.ToInt32(gzBuffer, 0);
            if (msgLength < 0)
            {
                throw new System.FormatException("Invalid level data.");
            }
            // Only the gzip data after the header is copied into the stream that is decompressed.
            ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

            ms.Position = 0;
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    byte[] chunk = new byte[4096];
                    int read;
                    // Reading stops when the declared length is reached or the gzip stream ends,
                    // so data that ends early gives a shorter string instead of an error.
                    while (output.Length < msgLength &&
                           (read = zip.Read(chunk, 0, (int)System.Math.Min(chunk.Length, msgLength - output.Length))) > 0)
                    {
                        output.Write(chunk, 0, read);
                    }
                }

                // The bytes are decoded as UTF-8, which matches the encoding Compress used.
                return System.Text.Encoding.UTF8.GetString(output.ToArray());
            }
        }
    }
    #endregion

}
