// Stand-in for the rest of the UnityEngine module that the scripts call: time, input, screen,
// application, logging, file-backed PlayerPrefs, camera, 2D bodies and colliders (kept, not simulated),
// animator parameters, audio sources and blank art. Physics, animation, audio and rendering are not
// simulated: the host delivers contacts and animation events through GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.deltaTime;
    }

    public enum KeyCode { Space, D }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// At most one touch is ever reported here, while Unity counts every finger on the screen.
        /// GetTouch ignores its index and always returns that one touch, where Unity throws for an
        /// index past touchCount.
        /// </summary>
        public static int touchCount => Engine.fingerDown ? 1 : 0;
        public static Vector3 mousePosition => Engine.fingerPosition;
        public static Touch GetTouch(int index) => new Touch { position = Engine.fingerPosition, phase = Engine.phase };
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.fingerDown && Engine.phase == TouchPhase.Began;
        public static bool GetMouseButton(int button) => button == 0 && Engine.fingerDown;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here, while Unity reports the real window or display
        /// size. Camera.ViewportToWorldPoint takes its aspect ratio from these values.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, WebGLPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version => "1.0";
        /// <summary>
        /// Platform and reachability are fixed values here, whereas Unity reports the device the
        /// game runs on and its current network state.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url)
        {
            Engine.OpenedUrl = url;
            Console.WriteLine("open url: " + url);
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.Error.WriteLine(message);
            }
        }

        /// <summary>
        /// Warnings go to the same stream as plain logs and DrawLine draws nothing, whereas Unity
        /// marks warnings apart and draws the line in the Scene view.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        // The file keeps each value as its type's letter and its text: "i:3", "f:0.5", "s:Turkish".
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (Engine.PrefsPath != null && File.Exists(Engine.PrefsPath))
                    {
                        foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PrefsPath)))
                        {
                            string text = pair.Value.Substring(2);
                            values[pair.Key] = pair.Value[0] == 'i' ? int.Parse(text, CultureInfo.InvariantCulture)
                                : pair.Value[0] == 'f' ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload() => values = null;

        static T Get<T>(string key, T fallback)
        {
            lock (Engine.Sync)
            {
                return Values.TryGetValue(key, out object v) && v is T t ? t : fallback;
            }
        }

        static void Set(string key, object value)
        {
            Engine.MainThreadOnly("PlayerPrefs.Set");
            lock (Engine.Sync)
            {
                // The menu sets the language every frame: the file is written only when a value changes.
                if (!Values.TryGetValue(key, out object old) || !Equals(old, value))
                {
                    Values[key] = value;
                    // Each changed value rewrites the whole file at once, unlike Unity, which
                    // keeps changes in memory until PlayerPrefs.Save or quitting.
                    Save();
                }
            }
        }

        static void Save()
        {
            if (Engine.PrefsPath != null)
            {
                Dictionary<string, string> written = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    written[pair.Key] = (pair.Value is int ? "i:" : pair.Value is float ? "f:" : "s:") + Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                }
                File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(written));
            }
        }

        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, string.Empty);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            lock (Engine.Sync)
            {
                Values.Clear();
                Save();
            }
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties and skips private [SerializeField]
        /// fields, whereas Unity's JsonUtility writes only serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }

    public static class RemoteSettings
    {
        static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public delegate void UpdatedEventHandler();

        /// <summary>Raised when a set of settings arrives.</summary>
        public static event UpdatedEventHandler Updated;

        internal static void Arrive(Dictionary<string, string> arrived)
        {
            lock (settings)
            {
                foreach (KeyValuePair<string, string> pair in arrived)
                {
                    settings[pair.Key] = pair.Value;
                }
            }
            Updated?.Invoke();
        }

        public static string GetString(string key)
        {
            lock (settings)
            {
                return settings.TryGetValue(key, out string value) ? value : null;
            }
        }

        internal static void Reset()
        {
            lock (settings)
            {
                settings.Clear();
            }
            Updated = null;
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool isDone;
        public float progress;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // No 3D colliders exist in the game's scenes.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            return false;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first active collider whose box holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction and the collider's rotation are ignored, and circle and polygon
            // colliders count as a 1 by 1 box. Unity instead casts along the direction against
            // each collider's real shape.
            foreach (GameObject g in Engine.Live(true))
            {
                Collider2D c = g.GetComponent<Collider2D>();
                if (c != null && c.enabled && !Engine.Doomed(g))
                {
                    Vector3 s = g.transform.lossyScale;
                    Vector2 half = new Vector2(Math.Abs(c.Size.x * s.x) / 2, Math.Abs(c.Size.y * s.y) / 2);
                    Vector3 centre = g.transform.position + (Vector3)c.offset;
                    if (Math.Abs(origin.x - centre.x) <= half.x && Math.Abs(origin.y - centre.y) <= half.y)
                    {
                        return new RaycastHit2D { collider = c };
                    }
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x * 2 - 1) * orthographicSize * aspect, at.y + (p.y * 2 - 1) * orthographicSize, at.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
    }

    public enum ForceMode2D { Impulse }

    public enum RigidbodySleepMode2D { NeverSleep, StartAwake }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodySleepMode2D sleepMode = RigidbodySleepMode2D.StartAwake;

        /// <summary>An impulse, turned by the body's rotation, changes the velocity by force / mass.</summary>
        public void AddRelativeForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + (Vector2)(transform.rotation * (Vector3)force) / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public float density = 1f;
        internal virtual Vector2 Size => Vector2.one;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1f);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public string state = "Idle";
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        /// <summary>
        /// A trigger stays set here because no transition consumes it, unlike Unity, which resets
        /// it once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public bool playOnAwake = true;
        public AudioClip lastPlayed;

        /// <summary>
        /// Nothing is ever played, so isPlaying is always false, unlike Unity, where it is true
        /// while a clip sounds.
        /// </summary>
        public bool isPlaying => false;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
        public void Play() { }
        public void Pause() { }
        public void Stop() { }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture = new Texture();
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[3];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Light : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
