using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;

/// <summary>
/// Each test starts from a fresh engine, fresh PlayerPrefs and database, and the scripts' own statics
/// set back, as a new launch of the game would have them; the host's scenes are registered.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        NewProcess();
    }

    /// <summary>What a new start of the program has: a fresh engine and statics; PlayerPrefs' file stays.</summary>
    protected static void NewProcess()
    {
        string prefs = Engine.PrefsPath;
        Engine.Reset();
        Engine.PrefsPath = prefs;
        StaticField.created = false;
        StaticField.eventSendable = true;
        StaticField.encodedLevelOnline = null;
        StaticField.encodedLevelOnlineIndex = null;
        MultiLanguage.translateAll = false;
        Monetizing_System.interstitialCounter = 0;
        foreach (string name in new[] { "created", "m_StoreController", "m_StoreExtensionProvider" })
        {
            FieldInfo field = typeof(Monetizing_System).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
        Scenes.Register();
    }

    /// <summary>Launches the game as the host does: "Main Menu" and its first frame.</summary>
    protected static void Launch()
    {
        Engine.LoadScene("Main Menu");
        Engine.Frame();
    }

    /// <summary>Runs the host's typed commands, each followed by its frame.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Execute(line);
        }
    }

    protected static GameObject Find(string name) => Engine.FindAny(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>The analytics lines that the action writes to standard output.</summary>
    protected static string Events(Action action)
    {
        TextWriter output = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
        }
        return captured.ToString();
    }

    public void Dispose()
    {
        if (Engine.PrefsPath != null)
        {
            File.Delete(Engine.PrefsPath);
        }
        Engine.Reset();
    }
}
