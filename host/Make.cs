// Small helpers with which the scene builders make what Unity's scene files hold: objects with names,
// tags, parents and components, and blank art.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    public static Text Text(string name, GameObject parent, string text)
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Slider Slider(string name, GameObject parent) => Obj(name, parent).AddComponent<Slider>();

    public static T[] Many<T>(int count, Func<int, T> make)
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = make(i);
        }
        return items;
    }

    /// <summary>Blank art: an empty placeholder with a name.</summary>
    public static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    public static GameObject Prefab(GameObject go) => Engine.MakePrefab(go);

    /// <summary>The loading page, with its slider, progress, info text and image, as LevelMaker reads it.</summary>
    public static GameObject LoadingPage(string name, GameObject canvas, LevelMaker maker)
    {
        maker.UI_Panel_Loading_Page = Hidden(name, canvas);
        maker.loading_Slider = Slider("Loading_Slider", maker.UI_Panel_Loading_Page);
        maker.loading_Progress = Text("Loading_Progress", maker.UI_Panel_Loading_Page, "0%");
        maker.loading_Info_Text = Text("Loading_Info", maker.UI_Panel_Loading_Page, string.Empty);
        maker.loading_RawImage = Obj("Loading_Image", maker.UI_Panel_Loading_Page).AddComponent<RawImage>();
        maker.loading_Pages = new[] { Art<Sprite>("Loading_Page") };
        return maker.UI_Panel_Loading_Page;
    }

    /// <summary>The sandbox levels' panel: the list with its inactive example button, its texts and marks, as LevelMaker reads it.</summary>
    public static void SandboxList(GameObject canvas, LevelMaker maker)
    {
        maker.SandboxPanel = Hidden("SandboxPanel", canvas);
        maker.SandboxLevel_Button_List = Obj("SandboxLevel_Button_List", maker.SandboxPanel);
        maker.SandboxLevel_Button_List.AddComponent<RectTransform>();
        GameObject example = Hidden("Button_Example[SN]", maker.SandboxLevel_Button_List);
        foreach (string text in new[] { "Text_levelIndex[SN]", "Text_levelName[SN]", "Text_like[SN]", "Text_levelKey[SN]" })
        {
            Text(text, example, string.Empty);
        }
        foreach (string mark in new[] { "RawImage_Like[SN]", "RawImage_Played[SN]", "RawImage_Conquered[SN]" })
        {
            Hidden(mark, example);
        }
    }

    /// <summary>The bottom warning with its text, as LevelMaker shows it.</summary>
    public static void WarningBottom(GameObject canvas, LevelMaker maker)
    {
        maker.warning_Bottom = Hidden("warning_Bottom", canvas);
        maker.warning_Bottom.AddComponent<WarningPanel>();
        Text("Text[SN]", maker.warning_Bottom, string.Empty);
    }

    /// <summary>The Main Camera with its three AudioSource children (music, voices, effects).</summary>
    public static GameObject MainCamera(Vector3 position, float size)
    {
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.transform.position = position;
        cam.AddComponent<Camera>().orthographicSize = size;
        foreach (string source in new[] { "Music", "Voices", "Effects" })
        {
            Obj(source, cam).AddComponent<AudioSource>();
        }
        return cam;
    }
}
