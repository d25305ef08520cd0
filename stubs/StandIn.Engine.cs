// The engine stand-in's own frame loop, and the few members that only the host (and tests) use:
// registering and loading scenes, stepping frames, setting input and file paths. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace StandIn
{
    public static partial class Engine
    {
        public const float StepSeconds = 0.02f;
        public static readonly object Sync = new object();
        public static readonly List<string> Errors = new List<string>();
        public static string PrefsPath;
        public static string DatabasePath;
        public static bool QuitRequested;
        public static string OpenedUrl;

        internal static float deltaTime;
        internal static string activeScene = string.Empty;
        internal static bool fingerDown;
        internal static TouchPhase phase;
        internal static Vector2 fingerPosition;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        static readonly List<GameObject> sceneRoots = new List<GameObject>();
        static readonly List<GameObject> keptRoots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float left)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float left)> delayedDestroys = new List<(Object, float)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<Object, Action> changeHandlers = new Dictionary<Object, Action>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly PoolScheduler pool = new PoolScheduler();
        static readonly MainThreadContext mainThread = new MainThreadContext();
        [ThreadStatic] static bool onPool;
        static bool building;
        static int frame;

        // ---- what the host calls ----

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static void LoadScene(string name)
        {
            lock (Sync)
            {
                if (!builders.TryGetValue(name, out Action build))
                {
                    Report(new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered."));
                    return;
                }
                foreach (GameObject root in sceneRoots.ToArray())
                {
                    MarkDestroyed(root);
                }
                sceneRoots.Clear();
                activeScene = name;
                building = true;
                try
                {
                    build();
                }
                finally
                {
                    building = false;
                }
                foreach (GameObject root in sceneRoots.ToArray())
                {
                    Awaken(root);
                }
            }
        }

        /// <summary>Takes a built object out of the scene: it gets no calls and no Find hits, and Instantiate copies it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            lock (Sync)
            {
                sceneRoots.Remove(go);
                return go;
            }
        }

        /// <summary>
        /// The first object of that name (NAME@N: the Nth, from 1) in the loaded scene or kept across loads,
        /// the active ones first, in the order the host's screen lists them.
        /// </summary>
        public static GameObject FindAny(string name)
        {
            string[] named = name.Split('@');
            int n = named.Length > 1 ? int.Parse(named[1]) : 1;
            List<GameObject> live = Live(true);
            live.AddRange(Live(false).FindAll(g => !g.activeInHierarchy));
            List<GameObject> found = live.FindAll(g => g.name == named[0]);
            return n >= 1 && n <= found.Count ? found[n - 1] : null;
        }

        public static Component[] Components(GameObject go) => go.components.ToArray();

        public static void OnChange(Object control, Action handler) => changeHandlers[control] = handler;

        /// <summary>What the UI does when the player moves a slider, flips a toggle or types into a field.</summary>
        public static void Changed(Object control)
        {
            if (changeHandlers.TryGetValue(control, out Action handler))
            {
                Do(handler);
            }
        }

        public static void Touch(float x, float y)
        {
            phase = fingerDown ? TouchPhase.Moved : TouchPhase.Began;
            fingerDown = true;
            fingerPosition = new Vector2(x, y);
        }

        public static void Lift()
        {
            if (fingerDown)
            {
                phase = TouchPhase.Ended;
            }
        }

        public static void Key(KeyCode key) => keysDown.Add(key);

        /// <summary>A set of remote settings arrives together.</summary>
        public static void Remote(Dictionary<string, string> settings) => Do(() => RemoteSettings.Arrive(settings));

        /// <summary>Runs frames for the given game seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / StepSeconds - 1e-4));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Settle();
            Do(FrameBody);
            Settle();
        }

        static void FrameBody()
        {
            lock (Sync)
            {
                frame++;
                // deltaTime here is always 0.02 s times timeScale, for example 0.01 at a timeScale
                // of 0.5, whereas Unity measures it from the real time each frame takes.
                deltaTime = StepSeconds * Time.timeScale;

                List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
                foreach (GameObject g in Live(true))
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            behaviours.Add(mb);
                        }
                    }
                }
                // This frame runs Start and Update only; it has no FixedUpdate or LateUpdate pass,
                // both of which Unity also runs each frame.
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (!mb.started && Runs(mb))
                    {
                        mb.started = true;
                        Lifecycle(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (mb.started && Runs(mb))
                    {
                        Lifecycle(mb, "Update");
                    }
                }

                Action[] posted;
                lock (mainThread.posted)
                {
                    posted = mainThread.posted.ToArray();
                    mainThread.posted.Clear();
                }
                foreach (Action callback in posted)
                {
                    callback();
                }

                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.owner == null || Doomed(c.owner) || !c.owner.gameObject.activeInHierarchy)
                    {
                        coroutines.Remove(c);
                    }
                    else if (c.frameStarted != frame)
                    {
                        c.waitLeft -= deltaTime;
                        if (c.waitLeft <= 1e-5f)
                        {
                            Advance(c);
                        }
                    }
                }

                for (int i = 0; i < invokes.Count; i++)
                {
                    var inv = invokes[i];
                    inv.left -= deltaTime;
                    invokes[i] = inv;
                }
                foreach (var inv in invokes.ToArray())
                {
                    if (inv.owner == null || Doomed(inv.owner))
                    {
                        invokes.Remove(inv);
                    }
                    else if (inv.left <= 1e-5f)
                    {
                        invokes.Remove(inv);
                        Lifecycle(inv.owner, inv.method);
                    }
                }

                for (int i = delayedDestroys.Count - 1; i >= 0; i--)
                {
                    var d = delayedDestroys[i];
                    d.left -= deltaTime;
                    delayedDestroys[i] = d;
                    if (d.left <= 1e-5f)
                    {
                        delayedDestroys.RemoveAt(i);
                        Destroy(d.target, 0);
                    }
                }

                foreach (AsyncOperation op in loads.ToArray())
                {
                    if (op.progress < 0.9f)
                    {
                        // A scene load advances 0.3 of progress per frame up to 0.9, then loads
                        // the scene on the following frame, so it always takes four frames (0.3,
                        // 0.6, 0.9, done); Unity's progress follows the real loading work instead.
                        op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    }
                    else
                    {
                        loads.Remove(op);
                        LoadScene(op.sceneName);
                        op.progress = 1f;
                        op.isDone = true;
                    }
                }

                foreach (Object o in destroyQueue.ToArray())
                {
                    DestroyNow(o);
                }
                destroyQueue.Clear();

                keysDown.Clear();
                if (phase == TouchPhase.Ended)
                {
                    fingerDown = false;
                }
                else if (phase == TouchPhase.Began || phase == TouchPhase.Moved)
                {
                    phase = TouchPhase.Stationary;
                }
            }
        }

        /// <summary>Waits until the continuations that scripts left on the thread pool have run.</summary>
        public static void Settle()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Volatile.Read(ref pool.pending) > 0 && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Runs script code as the engine does, on the main thread: continuations that it attaches with
        /// ContinueWith run on a pool thread, counted so that Settle can wait for them, unless they ask for the
        /// main thread's SynchronizationContext, which runs them in the next frame after Update; an exception
        /// is reported and the frame goes on.
        /// </summary>
        public static void Do(Action action)
        {
            SynchronizationContext outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(mainThread);
            Task task = new Task(action);
            try
            {
                task.RunSynchronously(pool);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(outer);
            }
            if (task.Exception != null)
            {
                Report(task.Exception.InnerException);
            }
        }

        /// <summary>As Unity does, the engine's objects refuse calls from other threads.</summary>
        internal static void MainThreadOnly(string member)
        {
            if (onPool)
            {
                throw new InvalidOperationException(member + " can only be called from the main thread.");
            }
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            internal readonly List<Action> posted = new List<Action>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                lock (posted)
                {
                    posted.Add(() => callback(state));
                }
            }
        }

        sealed class PoolScheduler : TaskScheduler
        {
            internal int pending;

            protected override void QueueTask(Task task)
            {
                Interlocked.Increment(ref pending);
                ThreadPool.UnsafeQueueUserWorkItem(_ =>
                {
                    onPool = true;
                    TryExecuteTask(task);
                    onPool = false;
                    Interlocked.Decrement(ref pending);
                }, null);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => new Task[0];
        }

        /// <summary>A fresh engine: no scenes, objects, prefs, database or settings, as a new process has.</summary>
        public static void Reset()
        {
            Settle();
            lock (Sync)
            {
                sceneRoots.Clear();
                keptRoots.Clear();
                coroutines.Clear();
                invokes.Clear();
                delayedDestroys.Clear();
                destroyQueue.Clear();
                loads.Clear();
                mainThread.posted.Clear();
                builders.Clear();
                changeHandlers.Clear();
                Errors.Clear();
                activeScene = string.Empty;
                Time.timeScale = 1f;
                keysDown.Clear();
                fingerDown = false;
                QuitRequested = false;
                OpenedUrl = null;
                PrefsPath = null;
                DatabasePath = null;
                PlayerPrefs.Reload();
                Debug.unityLogger.logEnabled = true;
                Firebase.Database.FirebaseDatabase.Reset();
                GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
                RemoteSettings.Reset();
            }
        }

        // ---- what the engine stand-in's classes call ----

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            string text = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
            lock (Errors)
            {
                Errors.Add(text);
            }
            Console.Error.WriteLine(text);
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static bool Runs(MonoBehaviour mb) => mb.enabled && !Doomed(mb) && !mb.destroyed && mb.gameObject.activeInHierarchy;

        /// <summary>Marked for destruction at the end of the frame, itself or through what it hangs under then.</summary>
        internal static bool Doomed(Object o)
        {
            if (o.doomed)
            {
                return true;
            }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            return go.doomed || (go.transform.parent != null && Doomed(go.transform.parent.gameObject));
        }

        internal static MethodInfo Method(Type type, string name)
        {
            lock (methods)
            {
                if (!methods.TryGetValue((type, name), out MethodInfo found))
                {
                    for (Type t = type; t != null && found == null; t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name == name && m.GetParameters().Length <= 1)
                            {
                                found = m;
                                break;
                            }
                        }
                    }
                    methods[(type, name)] = found;
                }
                return found;
            }
        }

        static void Lifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m != null && m.GetParameters().Length == 0)
            {
                Guard(() =>
                {
                    object result = m.Invoke(mb, null);
                    if (result is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine);
                    }
                });
            }
        }

        internal static void AddRoot(GameObject go)
        {
            lock (Sync)
            {
                sceneRoots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            lock (Sync)
            {
                if (!sceneRoots.Remove(go))
                {
                    keptRoots.Remove(go);
                }
            }
        }

        static bool IsLive(GameObject go)
        {
            GameObject root = go.transform.root.gameObject;
            return !go.destroyed && (sceneRoots.Contains(root) || keptRoots.Contains(root));
        }

        /// <summary>The objects of the loaded scene, then the DontDestroyOnLoad ones, in hierarchy order.</summary>
        public static List<GameObject> Live(bool activeOnly)
        {
            List<GameObject> found = new List<GameObject>();
            lock (Sync)
            {
                foreach (GameObject root in sceneRoots.ToArray())
                {
                    Collect(root, activeOnly, found);
                }
                foreach (GameObject root in keptRoots.ToArray())
                {
                    Collect(root, activeOnly, found);
                }
            }
            return found;
        }

        static void Collect(GameObject go, bool activeOnly, List<GameObject> found)
        {
            if (go.destroyed || (activeOnly && !go.activeSelf))
            {
                return;
            }
            found.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, activeOnly, found);
            }
        }

        /// <summary>Awake, for the behaviours of an active object that have not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            lock (Sync)
            {
                if (building || !IsLive(go) || !go.activeInHierarchy)
                {
                    return;
                }
                List<GameObject> tree = new List<GameObject>();
                Collect(go, true, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.awoken && !Doomed(mb))
                        {
                            mb.awoken = true;
                            Lifecycle(mb, "Awake");
                        }
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            lock (Sync)
            {
                if (Advance(c))
                {
                    coroutines.Add(c);
                }
            }
            return c;
        }

        static bool Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (!more)
            {
                coroutines.Remove(c);
                return false;
            }
            c.waitLeft = c.routine.Current is WaitForSeconds w ? w.seconds : 0f;
            c.frameStarted = frame;
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            lock (Sync)
            {
                invokes.Add((owner, method, time));
            }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            lock (Sync)
            {
                loads.Add(op);
            }
            return op;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            lock (Sync)
            {
                if (go != null && sceneRoots.Remove(go))
                {
                    keptRoots.Add(go);
                }
            }
        }

        internal static void Destroy(Object target, float t)
        {
            if (target == null)
            {
                return;
            }
            lock (Sync)
            {
                if (t > 0)
                {
                    delayedDestroys.Add((target, t));
                    return;
                }
                target.doomed = true;
                destroyQueue.Add(target);
            }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            // Destroying a Transform here falls through and destroys its whole GameObject, whereas
            // Unity refuses to destroy a Transform component and logs an error instead.
            if (target is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            else
            {
                sceneRoots.Remove(go);
                keptRoots.Remove(go);
            }
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, false, tree);
            foreach (GameObject g in tree)
            {
                g.destroyed = g.doomed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = c.doomed = true;
                }
            }
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            MainThreadOnly("Instantiate");
            lock (Sync)
            {
                GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                GameObject clone = CloneTree(source, null, map);
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                clone.name = source.name + "(Clone)";
                clone.transform.localPosition = position ?? source.transform.position;
                clone.transform.localRotation = rotation ?? source.transform.rotation;
                Awaken(clone);
                return (T)map[original];
            }
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag };
            g.active = source.active;
            // Only sizeDelta is carried over from a RectTransform, so anchors and pivot are left
            // at their defaults; Unity's Instantiate copies every RectTransform property.
            if (source.transform is RectTransform rect)
            {
                g.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            }
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                sceneRoots.Remove(g);
                g.transform.parentTransform = parent;
                parent.children.Add(g.transform);
            }
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                g.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, g.transform, map);
            }
            return g;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Only public instance fields are copied, so private fields marked with
                // SerializeField keep their defaults in the clone, unlike in Unity; public fields
                // of types that Unity does not serialize, such as a Dictionary, are still copied
                // by reference here.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object clone))
            {
                return clone;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            // Anything other than an array or a mapped object, such as a List, is returned as it
            // is, so the clone shares the same list instance as the original; Unity serializes a
            // List field, so each clone gets its own copy.
            return value;
        }
    }
}
