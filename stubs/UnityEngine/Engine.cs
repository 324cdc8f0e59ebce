// Stand-in for the game engine (Unity): frames, messages, scene loads, time, input, log, random and
// the application. Engine is the stand-in's own part that the host drives in place of the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The host registers a builder per scene name; a load runs it after clearing the old scene.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string pendingScene;

        public static IEnumerable<GameObject> Objects
        {
            get { return GameObject.all.ToArray(); }
        }

        // One frame: pending Starts, then Updates, then the end of the frame. True when it loaded a scene.
        public static bool Frame()
        {
            Time.time += Time.deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b) && b.started)
                {
                    Send(b, "Update");
                }
            }
            Input.mouseUp = false;
            return pendingScene != null && LoadPendingScene();
        }

        // The mouse is released at a screen point: Input.GetKeyUp(KeyCode.Mouse0) holds for the next frame.
        public static void ReleaseMouse(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.mouseUp = true;
        }

        // Destroys every object, kept ones included, and drops what was pending: a fresh start.
        public static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                Object.DestroyImmediate(go);
            }
            pendingScene = null;
            Input.mouseUp = false;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Calls a message by name, private or public; a script's exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour b, string message, int level = 0)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { level });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static bool LoadPendingScene()
        {
            string scene = pendingScene;
            pendingScene = null;
            if (!Scenes.TryGetValue(scene, out Action build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded: it has no builder");
                return false;
            }
            foreach (GameObject go in Objects)
            {
                if (!go.keep && go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            Application.loadedLevelName = scene;
            build();
            int level = Scenes.Keys.ToList().IndexOf(scene);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Runs(b))
                {
                    Send(b, "OnLevelWasLoaded", level);
                }
            }
            return true;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "CardGame")).FullName;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        // The browser is outside: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return 0.1f; }
        }
    }

    public enum KeyCode
    {
        Mouse0 = 323,
    }

    public static class Input
    {
        internal static bool mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == KeyCode.Mouse0 && mouseUp;
        }
    }

    // The engine's log goes to standard error, like its log file.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
        }
    }
}
