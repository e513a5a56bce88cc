// Stand-in for the host engine's player loop (not the engine): scenes built by registered
// builders, frames of fixed game time, the input of the frame, coroutines and the destroy queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const int FramesPerSecond = 60;
        /// <summary>Scene builders by name; LoadScene calls one at the end of the frame.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>The desktop's resolution, which the player sets before the first scene.</summary>
        public static Resolution desktop;

        // The input of the coming frame: a press holds for exactly one frame.
        public static Vector2 pointer;
        public static bool keyDown, escapeDown;
        public static readonly bool[] buttonDown = new bool[2], buttonUp = new bool[2];
        static readonly bool[] held = new bool[2];
        /// <summary>A button is held from the frame it goes down to the frame before it goes up.</summary>
        internal static bool Held(int button) => (held[button] || buttonDown[button]) && !buttonUp[button];
        public static float scroll;
        /// <summary>What the pointer does to the scene this frame (a button's click, OnMouseDown).</summary>
        public static Action input;

        internal static int frame { get; private set; }
        public static bool quit { get; internal set; }
        public static string activeScene { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static string sceneToLoad;
        static bool loading;

        /// <summary>Forgets every object, the time and the window, and loads the first scene.</summary>
        public static void Start(string firstScene)
        {
            foreach (GameObject g in objects.ToList()) Dispose(g);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); toStart.Clear();
            input = null; sceneToLoad = null;
            frame = 0; quit = false;
            Screen.SetResolution(desktop.width, desktop.height, FullScreenMode.ExclusiveFullScreen, 60);
            Cursor.texture = null;
            Load(firstScene);
        }

        /// <summary>Makes a template that is never found and never runs, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in root.transform.Tree()) { t.gameObject.prefab = true; objects.Remove(t.gameObject); }
            return root;
        }

        public static IEnumerable<GameObject> Active() => objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Active().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed && b.started);

        public static void Frame()
        {
            frame++;
            while (toStart.Any(b => b.gameObject.activeInHierarchy))
                foreach (MonoBehaviour b in toStart.Where(b => b.gameObject.activeInHierarchy).ToList())
                {
                    toStart.Remove(b);
                    if (!b.destroyed) { b.started = true; b.Send("Start"); }
                }
            Action press = input;
            input = null;
            press?.Invoke();
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) b.Send(message);
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.steppedFrame < frame && Time.time >= c.wakeAt - 1e-4f) Step(c);
            foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) b.Send("LateUpdate");
            EndFrame();
        }

        /// <summary>The pointer is on this object, which gets OnMouseDown, as a click on its collider does.</summary>
        public static void MouseDown(GameObject target)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                if (b.started && !b.destroyed) b.Send("OnMouseDown");
        }

        static void EndFrame()
        {
            held[0] = Held(0); held[1] = Held(1);
            keyDown = escapeDown = false;
            buttonDown[0] = buttonDown[1] = buttonUp[0] = buttonUp[1] = false;
            scroll = 0;
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o is GameObject g) { g.transform.parent?.children.Remove(g.transform); Dispose(g); }
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Dispose(g);
                Load(name);
            }
        }

        static void Dispose(GameObject g)
        {
            foreach (Transform t in g.transform.Tree())
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
        }

        internal static void LoadScene(string name) => sceneToLoad = name;

        static void Load(string name)
        {
            Console.WriteLine("[scene] " + name);
            activeScene = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToList()) Awake(g);
        }

        static void Awake(GameObject g)
        {
            if (!g.activeInHierarchy || g.destroyed) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                toStart.Add(b);
                b.Send("Awake");
            }
        }

        /// <summary>Objects that become active awake now, unless a scene is being built.</summary>
        internal static void Activated(GameObject g)
        {
            if (loading || g.prefab) return;
            foreach (Transform t in g.transform.Tree()) Awake(t.gameObject);
        }

        /// <summary>A deactivated object's coroutines stop.</summary>
        internal static void Deactivated(GameObject g)
        {
            var tree = g.transform.Tree().Select(t => t.gameObject).ToHashSet();
            foreach (Coroutine c in coroutines) if (tree.Contains(c.owner.gameObject)) c.done = true;
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; return; }
            c.wakeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>An exception is printed, as the engine's console does, and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " " + at);
            }
        }
    }
}
