// Stand-in for the Unity engine, not Unity's own code: the frame loop, lifecycle messages, scenes,
// time, input and the few host calls that example/ and tests/ make (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: register scenes, boot one, set the input for the coming frame, run frames.
    /// A frame runs pending Starts, FixedUpdate, contacts, Update, due coroutines and Invokes, then
    /// destroys and a pending scene load.
    /// </summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        internal static int pendingScene = -1;
        internal static int activeScene;

        /// <summary>True once a script has called Application.Quit.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>The live objects that have no parent, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        public static string PrefsFile
        {
            set => PlayerPrefs.Use(value);
        }

        /// <summary>Registers a scene in build order with the code that builds it.</summary>
        public static void Register(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }

        /// <summary>Clears the world, time, input and the quit flag, then loads the scene at once.</summary>
        public static void Boot(string scene)
        {
            foreach (GameObject go in objects.ToList())
            {
                go.keep = false;
            }
            routines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Time.Reset();
            Input.Reset();
            Random.Reset();
            Quit = false;
            Screen.fullScreen = false;
            LoadNow(scenes.FindIndex(s => s.name == scene));
        }

        /// <summary>Sets the buttons held and the axis values for the coming frame.</summary>
        public static void SetInput(IEnumerable<string> buttons, IDictionary<string, float> axes) => Input.Set(buttons, axes);

        public static void Frame()
        {
            Time.Advance();
            Input.Advance();
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => !m.started && Runs(m, false)).ToList())
                {
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }
            List<MonoBehaviour> live = components.OfType<MonoBehaviour>().Where(m => Runs(m, true)).ToList();
            // One FixedUpdate runs per frame here, whereas Unity may run none or several per frame
            // at its fixed step.
            foreach (MonoBehaviour mb in live.Where(m => Runs(m, true)))
            {
                Call(mb, "FixedUpdate");
            }
            Physics.Contacts();
            foreach (MonoBehaviour mb in live.Where(m => Runs(m, true)))
            {
                Call(mb, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && Due(r))
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            foreach (Routine r in invokes.ToList())
            {
                if (!r.owner)
                {
                    invokes.Remove(r);
                }
                else if (Due(r))
                {
                    invokes.Remove(r);
                    Call(r.owner, r.method);
                }
            }
            ApplyDestroys();
            if (pendingScene >= 0)
            {
                LoadNow(pendingScene);
                ApplyDestroys();
            }
        }

        private static bool Runs(MonoBehaviour mb, bool started) => mb && mb.enabled && mb.gameObject.activeInHierarchy && mb.started == started;

        private static bool Due(Routine r) => Time.frameCount > r.frame && Time.time >= r.until;

        internal static Component Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
            return c;
        }

        /// <summary>Runs Awake on the behaviours under go that are active and not yet awoken.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => !m.awoken && !m.destroyed && m.gameObject.activeInHierarchy && Under(m.transform, go.transform)).ToList())
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        private static bool Under(Transform t, Transform root) => t == root || (t.parent != null && Under(t.parent, root));

        /// <summary>Calls a message method by name, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(mb, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Log(type.Name + "." + name, e.InnerException);
            }
        }

        private static void Log(string where, Exception e)
        {
            Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                Call(mb, name, arg);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Routine { owner = owner, routine = routine });
        }

        private static void Step(Routine r)
        {
            try
            {
                if (!r.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Log("coroutine of " + r.owner.GetType().Name, e);
                return;
            }
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays the routine, by that much scaled time; any other yielded
            // value resumes it on the next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            r.until = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        private static void ApplyDestroys()
        {
            foreach (Object o in pendingDestroy.ToList())
            {
                Remove(o);
            }
            pendingDestroy.Clear();
        }

        private static void Remove(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    Remove(child.gameObject);
                }
                go.transform.parent = null;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
                objects.Remove(go);
            }
            else
            {
                components.Remove((Component)o);
                ((Component)o).gameObject.components.Remove((Component)o);
            }
            o.destroyed = true;
            routines.RemoveAll(r => !r.owner);
        }

        private static void LoadNow(int index)
        {
            pendingScene = -1;
            activeScene = index;
            foreach (GameObject go in Roots.Where(g => !g.keep))
            {
                Remove(go);
            }
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in Roots)
            {
                AwakeTree(go);
            }
        }

        internal static string SceneName(int index) => scenes[index].name;

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        internal static double time;
        internal static int frameCount;

        internal static void Reset()
        {
            timeScale = 1;
            time = 0;
            frameCount = 0;
        }

        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 second here, unlike Unity, where deltaTime is
            // measured; at timeScale 0.5 each frame adds 1/120 to time.
            unscaledDeltaTime = 1f / 60f;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>(), was = new HashSet<string>(), next = new HashSet<string>();
        private static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();

        internal static void Set(IEnumerable<string> buttons, IDictionary<string, float> values)
        {
            next = new HashSet<string>(buttons);
            nextAxes = new Dictionary<string, float>(values);
        }

        internal static void Reset()
        {
            held = new HashSet<string>();
            was = next = held;
            axes = nextAxes = new Dictionary<string, float>();
        }

        internal static void Advance()
        {
            was = held;
            held = next;
            axes = nextAxes;
        }

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>
        /// A button that was never set just reads as not held, whereas Unity throws
        /// ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !was.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && was.Contains(buttonName);
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>Takes effect at the end of the frame.</summary>
            public static void LoadScene(string sceneName) => Host.pendingScene = Host.SceneIndex(sceneName);

            public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

            public static Scene GetActiveScene() => new Scene { name = Host.SceneName(Host.activeScene), buildIndex = Host.activeScene };
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets Host.Quit, which the host's input loop checks; Unity closes the player
        /// instead.
        /// </summary>
        public static void Quit() => Host.Quit = true;
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public struct RefreshRate
    {
        public uint numerator;
        public uint denominator;
    }

    public static class Screen
    {
        public static bool fullScreen;

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, RefreshRate preferredRefreshRate)
        {
            // Width, height and refresh rate are ignored and only the full-screen flag changes,
            // unlike Unity, which also changes the resolution.
            fullScreen = fullscreenMode != FullScreenMode.Windowed;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
