// The typed commands of the host: each is what a player's tap, drag, key or the engine's physics and
// animation events would do, followed by one frame (or the frames of `wait`).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]));
                return;
            case "touch":
                string[] xy = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Engine.Touch(Number(xy[1]), Number(xy[2]));
                break;
            case "lift":
                Engine.Lift();
                break;
            case "key":
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "remote":
                string[] pairs = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> settings = new Dictionary<string, string>();
                for (int i = 1; i + 1 < pairs.Length; i += 2)
                {
                    settings[pairs[i]] = pairs[i + 1];
                }
                Engine.Remote(settings);
                break;
            case "set":
                Set(Engine.FindAny(words[1]), words.Length > 2 ? words[2] : string.Empty);
                break;
            default:
                Tap(words[0], words[1], words.Length > 2 ? words[2] : null);
                break;
        }
        Engine.Frame();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The player moves a slider, flips a toggle or types into a field, and the scene's handler runs; or a
    /// body gets the velocity that physics would give it (a falling or pushed part).
    /// </summary>
    static void Set(GameObject control, string value)
    {
        if (control == null)
        {
            Console.Error.WriteLine("no such object");
            return;
        }
        if (control.GetComponent<Slider>() != null)
        {
            control.GetComponent<Slider>().value = Number(value);
            Engine.Changed(control.GetComponent<Slider>());
        }
        else if (control.GetComponent<Toggle>() != null)
        {
            control.GetComponent<Toggle>().isOn = value == "on" || value == "true" || value == "1";
            Engine.Changed(control.GetComponent<Toggle>());
        }
        else if (control.GetComponent<InputField>() != null)
        {
            control.GetComponent<InputField>().text = value;
            Engine.Changed(control.GetComponent<InputField>());
        }
        else if (control.GetComponent<Rigidbody2D>() != null)
        {
            string[] velocity = value.Split(',');
            control.GetComponent<Rigidbody2D>().velocity = new Vector2(Number(velocity[0]), Number(velocity[1]));
        }
    }

    /// <summary>
    /// Calls METHOD on the first component of the active object that has it, as a button calls its one target;
    /// contacts and animation events, which the engine's physics and animation would send, arrive the same way.
    /// An object argument that is hidden, or on or under a disabled Button, can't be pressed: nothing happens.
    /// </summary>
    static void Tap(string objectName, string methodName, string argument)
    {
        GameObject target = Engine.FindAny(objectName);
        if (target == null || !target.activeInHierarchy)
        {
            Console.Error.WriteLine("no active object " + objectName);
            return;
        }
        foreach (Component c in Engine.Components(target))
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (m.Name == methodName && parameters.Length == (argument == null ? 0 : 1))
                {
                    object[] values = argument == null ? null : new[] { Argument(parameters[0].ParameterType, argument) };
                    if (values != null && values[0] == null)
                    {
                        Console.Error.WriteLine(argument + " can't be pressed: it is hidden, disabled or not there");
                        return;
                    }
                    Engine.Do(() => m.Invoke(c, values));
                    return;
                }
            }
        }
        Console.Error.WriteLine("no method " + methodName + " on " + objectName);
    }

    static object Argument(Type type, string text)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        GameObject other = Engine.FindAny(text);
        if (other == null || !other.activeInHierarchy || Disabled(other.transform))
        {
            return null;
        }
        if (type == typeof(GameObject))
        {
            return other;
        }
        if (type == typeof(Collision2D))
        {
            return new Collision2D { gameObject = other };
        }
        return typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(other, null);
    }

    /// <summary>Whether the object or one above it is a Button that is not interactable.</summary>
    static bool Disabled(Transform t) => t != null && ((t.GetComponent<Button>() != null && !t.GetComponent<Button>().interactable) || Disabled(t.parent));

    /// <summary>
    /// The scene's name and each active object under the Canvas, indented, with its Text; then the world: each
    /// part, human (with its health) and ball with its place and z-angle, and the cannon's angle.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            Print(canvas.transform, 0, screen);
        }
        foreach (GameObject go in Engine.Live(true))
        {
            if (go.GetComponent<Building_Part>() != null || go.GetComponent<Enemy_Script>() != null || go.GetComponent<Cannon_Ball>() != null)
            {
                Vector3 place = go.transform.position;
                screen.Append(FormattableString.Invariant($"{go.name} at {place.x:0.##},{place.y:0.##} turned {go.transform.rotation.eulerAngles.z:0.#}"));
                if (go.GetComponent<Enemy_Script>() != null)
                {
                    screen.Append(FormattableString.Invariant($" health {go.GetComponent<Enemy_Script>().health:0.#}"));
                }
                screen.Append('\n');
            }
            if (go.GetComponent<CannonScript>() != null)
            {
                screen.Append(FormattableString.Invariant($"cannon angle {go.GetComponent<CannonScript>().cannon_Angle:0.#}\n"));
            }
        }
        return screen.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder screen)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        screen.Append(' ', depth * 2).Append(t.name);
        if (t.GetComponent<Button>() != null && !t.GetComponent<Button>().interactable)
        {
            screen.Append(" (disabled)");
        }
        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            screen.Append(": ").Append(text.text.Replace("\n", " "));
        }
        screen.Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, screen);
        }
    }
}
