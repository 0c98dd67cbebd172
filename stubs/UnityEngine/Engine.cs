// Stand-in for the Unity engine: the frame loop, messages, coroutines and level loading, with the
// static services the game calls (Time, Input, Application, Screen, PlayerPrefs, Debug). The host
// registers each level's builder, loads the first level and runs frames; whatever a player would see
// or hear is reported as one line on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        internal static string pendingLevel;

        public static void Report(string line) { Console.WriteLine(line); }

        /// <summary>Removes every object and restores time, input and services, for a new start.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            pendingLevel = null;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.Clear();
            Physics2D.touching.Clear();
            Social.SignOut();
        }

        /// <summary>One frame of 1/60 s: Start, triggers, Update, coroutines, animators and sound,
        /// then destroys and the level load asked for during the frame.</summary>
        public static void Frame()
        {
            Time.unscaledDeltaTime = frameTime;
            // Every frame lasts exactly 1/60 s of game time, however long it really takes, unlike
            // Unity, which measures the last frame.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Behaviours())
                if (b.awoken && !b.started && Active(b)) { b.started = true; Call(b, "Start", null); }
            Physics2D.Step();
            foreach (Behaviour b in Behaviours())
                if (b.started && Active(b)) Call(b, "Update", null);
            foreach (Coroutine r in routines.ToList())
                if (routines.Contains(r) && Ready(r)) Advance(r);
            foreach (Behaviour b in Behaviours())
                if (Active(b)) b.Tick();
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingLevel != null) LoadLevel();
            Input.Clear();
        }

        private static List<Behaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<Behaviour>().ToList(); }

        private static bool Active(Behaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

        private static void Remove(Object o)
        {
            GameObject g = o as GameObject;
            if (g == null)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
                o.destroyed = true;
                return;
            }
            g.destroyed = true;
            g.transform.parent = null;
            objects.RemoveAll(x => Root(x) == g);
            StopInactiveRoutines();
        }

        internal static GameObject Root(GameObject g)
        {
            Transform t = g.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Keeps what DontDestroyOnLoad marked, builds the level, then wakes it.</summary>
        private static void LoadLevel()
        {
            Action build = SceneManagement.SceneManager.levels[pendingLevel];
            Report("load level " + pendingLevel);
            pendingLevel = null;
            foreach (GameObject g in objects.Where(g => !Root(g).kept).ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            StopInactiveRoutines();
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
        }

        /// <summary>Awake, once, for each component first active in the hierarchy; held back while a
        /// level is built.</summary>
        internal static void Wake(GameObject root)
        {
            // Unity calls Awake on an active object's new component inside AddComponent. Here,
            // during a level build, Awake waits until the builder returns, so fields set after
            // AddComponent are already in place.
            if (loading || !root.activeInHierarchy) return;
            foreach (Component c in root.transform.GetComponentsInChildren<Component>(false))
            {
                if (c.awoken || !c.gameObject.activeInHierarchy) continue;
                c.awoken = true;
                Call(c, "Awake", null);
            }
        }

        /// <summary>Sends a message to every component of the object; says whether any had it.</summary>
        internal static bool Broadcast(GameObject g, string name, object value)
        {
            bool received = false;
            foreach (Component c in g.components.ToList()) received |= Call(c, name, value);
            return received;
        }

        /// <summary>Calls a message method by name, private or public; an exception is logged.</summary>
        internal static bool Call(Component c, string name, object value)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] p = m.GetParameters();
            try
            {
                if (p.Length == 1 && value is IConvertible && !p[0].ParameterType.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, p[0].ParameterType);
                m.Invoke(c, p.Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
            }
            return true;
        }

        private static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("No coroutine started on " + owner.name + ": the object is inactive");
                return null;
            }
            Coroutine r = new Coroutine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void StopCoroutine(Coroutine r) { routines.Remove(r); }

        internal static void StopInactiveRoutines()
        {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        private static bool Ready(Coroutine r)
        {
            object wait = r.body.Current;
            if (wait is WaitForSeconds) return Time.time >= r.until;
            if (wait is WWW) return ((WWW)wait).isDone;
            // Any other yielded value resumes next frame, including another Coroutine, which Unity
            // would wait on until it finishes.
            return true;
        }

        private static void Advance(Coroutine r)
        {
            bool more = false;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
            if (!more) { routines.Remove(r); return; }
            if (r.body.Current is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.body.Current).seconds;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void Clear()
        {
            touches = new Touch[0];
            keysDown.Clear();
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        private static NetworkReachability? reachability;

        /// <summary>From the machine's network, unless set.</summary>
        public static NetworkReachability internetReachability
        {
            get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
            // Unity's internetReachability is read-only; this setter lets the host force a value.
            set { reachability = value; }
        }

        /// <summary>
        /// Only reports the address, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.Report("open url " + url); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    /// <summary>Kept for the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        /// <summary>
        /// Does nothing, while Unity writes the prefs to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Each level's builder, registered by the host under the level's name.</summary>
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            if (levels.ContainsKey(name)) Engine.pendingLevel = name;
            else Debug.LogError("No level named " + name);
        }
    }
}
