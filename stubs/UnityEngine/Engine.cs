// Stand-in for the game engine (not the engine): the scene, the frame loop, messages, coroutines,
// scene loads through builders that the host registers, time, the log, and the devices that are
// not rebuilt (screen, quality, quit), which print one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>What the host calls: scene builders, loading a scene, running a frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        static readonly Dictionary<string, Action> scenes = new();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        static readonly List<Routine> routines = new();
        static string pendingScene;
        static int frame;
        internal static double clock;
        internal static bool building;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the scene at once, as opening it in the editor does: the builder makes the
        /// whole scene, then every component gets OnValidate, then the active ones Awake and OnEnable.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components) Sleep(c);
            foreach (var g in objects)
                foreach (Object o in g.components.Append<Object>(g)) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            Console.WriteLine("Scene: " + name + " loaded");
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var c in objects.SelectMany(g => g.components).ToList()) Call(c, "OnValidate");
            foreach (var g in objects.ToList())
                foreach (var c in g.components.ToList())
                    if (g.activeInHierarchy) Wake(c);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>One frame of 1/60 s, scaled by Time.timeScale.</summary>
        public static void RunFrame()
        {
            frame++;
            // Each frame lasts a fixed 1/60 s times timeScale, whatever the real time, unlike the
            // engine, where deltaTime is the measured length of the last frame.
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            InputSystem.InputAction.UpdateAll();
            Starts();
            // Physics advances once per frame here, unlike the engine, which steps physics on a
            // fixed timestep that may run zero or several times in one frame.
            Physics2D.Step(Time.deltaTime);
            Starts();
            foreach (var b in Live())
                if (b.live && b.started) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && clock >= r.until) Step(r);
            }
            if (pendingScene == null) return;
            var name = pendingScene;
            pendingScene = null;
            LoadScene(name);
        }

        static List<Behaviour> Live() => objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList();

        static void Starts()
        {
            foreach (var b in Live())
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.until = r.body.Current is WaitForSeconds w ? clock + w.seconds - 1e-6 : 0;
        }

        internal static void Wake(Component c)
        {
            if (c is not Behaviour b) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(Component c)
        {
            if (c is not Behaviour b || !b.live) return;
            b.live = false;
            Call(b, "OnDisable");
        }

        /// <summary>Calls a message by name, private ones too, when the component has it.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>What the engine's serializer does for a new component: events, strings and arrays
        /// are never null.</summary>
        internal static void Serialize(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(Events.UnityEvent)) f.SetValue(c, new Events.UnityEvent());
                    else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Prints to standard output with an Error: prefix, where the engine writes an error entry
        /// to its log.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            quitting?.Invoke();
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution currentResolution { get; private set; } = new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size and mode apply at once here; in the engine a resolution switch happens
            // when the current frame ends.
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
            Console.WriteLine("Screen: " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Only prints the level and changes nothing, unlike the engine, which switches the active
        /// quality level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => Console.WriteLine("Quality: level " + index);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
