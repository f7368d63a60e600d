// Stand-in for the Unity engine: the player loop, scene loading and a plain renderer that prints one
// line for each change a player would see or hear. The start registers its scenes here and lets
// frames run; it is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        // Length of one frame in unscaled seconds; a power of two keeps the time sums exact
        public const float FrameTime = 1f / 64;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        private static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        private static int sceneToLoad = -1;
        private static bool building;

        // False once the game has quit
        public static bool Running { get; private set; } = true;

        // Build index of the scene loaded last
        public static int Scene { get; private set; } = -1;

        // The live behaviours, in the order their objects were made
        public static IEnumerable<MonoBehaviour> Behaviours => objects.SelectMany(o => o.components).OfType<MonoBehaviour>();

        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        // Ends every object and timer and lets the loop run again, as a new launch of the player
        public static void Reset()
        {
            objects.ToList().ForEach(o => o.DestroyTree());
            invokes.Clear();
            keysPressed.Clear();
            sceneToLoad = -1;
            Scene = -1;
            now = 0;
            Time.scale = 1f;
            Running = true;
        }

        // The key is down in the next frame
        public static void Press(KeyCode key)
        {
            keysPressed.Add(key);
        }

        // Lets that many seconds of frames run
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / FrameTime) && Running; i++)
            {
                Frame();
            }
        }

        // One frame: Start where due, Update, the Invokes that scaled time has reached, then a scene load
        // with its Awake and Start
        public static void Frame()
        {
            if (!Running)
            {
                return;
            }
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;

            StartDue();
            foreach (MonoBehaviour behaviour in Behaviours.ToList())
            {
                if (Live(behaviour) && behaviour.started)
                {
                    behaviour.Call("Update");
                }
            }
            var due = invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var (target, method, _) in due)
            {
                if (!target.destroyed && !target.Call(method))
                {
                    Print("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                }
            }
            keysDown.Clear();

            if (sceneToLoad >= 0)
            {
                LoadNow();
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, now + delay));
        }

        internal static void Load(int buildIndex)
        {
            sceneToLoad = buildIndex;
        }

        internal static void Quit()
        {
            Running = false;
            Print("quit");
        }

        // Sets a value that the player sees or hears, and prints it when it changes
        internal static void Change(ref float field, float value, string what)
        {
            if (field != value)
            {
                field = value;
                Print(what + " " + value);
            }
        }

        internal static void Print(string line)
        {
            if (!building)
            {
                Console.WriteLine(line);
            }
        }

        // Awake for each behaviour of an active object that has not yet had it
        internal static void Wake(GameObject root)
        {
            if (building || !root.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in root.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken && !behaviour.destroyed)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
            root.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        // Start once for each live behaviour that has not had it
        private static void StartDue()
        {
            foreach (MonoBehaviour behaviour in Behaviours.Where(b => !b.started).ToList())
            {
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Ends what the loaded scene holds, but for kept objects, then builds the scene asked for
        private static void LoadNow()
        {
            int buildIndex = sceneToLoad;
            sceneToLoad = -1;
            objects.Where(o => !o.kept && o.transform.parent == null).ToList().ForEach(o => o.DestroyTree());
            Scene = buildIndex;
            Print("scene " + buildIndex + " loaded");
            building = true;
            try
            {
                scenes[buildIndex]();
            }
            finally
            {
                building = false;
            }
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Wake);
            // As in Unity, the loaded scene's Start runs before the player can press anything in it
            StartDue();
        }
    }
}
