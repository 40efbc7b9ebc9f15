// A plain stand-in for the Unity engine: the frame step that calls the scripts, game time, input
// and scenes. Engine, Input.Hold/Release/SetAxis and Engine.AddScene are the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer
        {
            public Object owner;
            public float at;
            public IEnumerator routine;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1;
        static readonly List<Timer> timers = new List<Timer>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Registers a scene, in build order, with the code that builds it.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Runs one frame step: pending Awake then Start, FixedUpdate, physics and triggers, Update,
        // then the Invokes and coroutines that are due.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Components().OfType<MonoBehaviour>().ToList();
            // Awake waits for the next Step here, while Unity calls it as soon as the component of
            // an active object is created.
            foreach (var b in live.Where(b => !b.awoken && Live(b)))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in live.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            Call("FixedUpdate");
            foreach (var c in Components()) c.Simulate();
            var colliders = Components().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Overlap is a sphere distance test and needs only one trigger here, while
                    // Unity also requires a Rigidbody on one of the two colliders for trigger
                    // messages.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Except(touching).ToList()) Both(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Except(now).ToList()) Both(a, b, "OnTriggerExit");
            touching = now;
            Call("Update");
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList())
            {
                if (t.owner) Resume(t);
                else timers.Remove(t);
            }
            Input.last = new HashSet<string>(Input.held);
        }

        // Clears the world, time, input and scenes.
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Object.Destroy(go);
            timers.Clear();
            touching.Clear();
            scenes.Clear();
            activeScene = -1;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.last.Clear();
            Input.axes.Clear();
            Application.hasQuit = false;
        }

        internal static List<Component> Components() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        static void Call(string method)
        {
            foreach (var b in Components().OfType<MonoBehaviour>().Where(b => b.started)) Send(b, method);
        }

        static void Both(Collider a, Collider b, string method)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var s in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.started).ToList())
                    Send(s, method, other);
        }

        static bool Live(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && Live(b)) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }

        internal static void Run(Object owner, IEnumerator routine, float at)
        {
            var t = new Timer { owner = owner, routine = routine, at = at };
            timers.Add(t);
            if (at <= Time.time) Resume(t);
        }

        static void Resume(Timer t)
        {
            if (t.routine.MoveNext()) t.at = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0f);
            else timers.Remove(t);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !last.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && last.Contains(buttonName);
        public static bool GetKeyDown(string name) => GetButtonDown(name);
        /// <summary>
        /// An axis or button that was never set reads 0 or false here, while Unity throws for names
        /// missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene < 0 ? "" : Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };

        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));

        // Destroys every object not kept by DontDestroyOnLoad and builds the scene.
        public static void LoadScene(int sceneBuildIndex)
        {
            // The old objects go and the new scene is built at once, while Unity's LoadScene
            // completes on the next frame.
            var build = Engine.scenes[sceneBuildIndex].build;
            foreach (var go in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.Destroy(go);
            Engine.activeScene = sceneBuildIndex;
            build();
        }
    }
}
