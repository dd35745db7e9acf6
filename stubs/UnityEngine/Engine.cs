// Stands in for the Unity engine: the player loop, time, input, the console and the scenes. The host
// calls Engine.Frame() once a frame; it runs the scripts' messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene's objects and scripts, in creation order; the host reads them.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        public static void Frame()
        {
            SceneManager.LoadPending(); // a load that the host asked for between frames
            // Every frame here lasts a fixed 0.02 s times timeScale, whereas Unity measures
            // deltaTime from the real time between frames.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    // Only Start is sent on a script's first active frame; this stub never sends
                    // Awake or OnEnable, which Unity calls when a script is created or enabled.
                    Send(script, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Physics2D.Step();
            }
            SendAll("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy
                    || (Time.time >= coroutine.resumeAt && !Advance(coroutine)))
                    coroutines.Remove(coroutine);
            }
            SendAll("LateUpdate");
            // Only GameObjects queued by Destroy are removed. A destroyed component stays and
            // keeps receiving messages here, whereas Unity removes the component itself.
            foreach (Object obj in destroyQueue)
                if (obj is GameObject gameObject) Remove(gameObject);
            destroyQueue.Clear();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (Advance(coroutine)) coroutines.Add(coroutine);
        }

        private static bool Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour script in scripts.ToArray())
                if (script.started && script.gameObject.activeInHierarchy) Send(script, message);
        }

        internal static void SendToObject(GameObject target, string message, object argument)
        {
            foreach (Component component in target.components.ToArray())
                if (component is MonoBehaviour script && target.activeInHierarchy) Send(script, message, argument);
        }

        // Messages are found by name, private or public, once per type; an exception is printed and
        // the frame goes on, as in Unity's console.
        private static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        private static void Remove(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour script) scripts.Remove(script);
            }
            objects.Remove(gameObject);
        }

        internal static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray()) Remove(gameObject);
            coroutines.Clear();
            destroyQueue.Clear();
            Physics2D.Clear();
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public enum KeyCode { LeftArrow, RightArrow, Space, Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        // The host presses these keys, anew, and holds them until it sets others.
        public static void SetKeys(params KeyCode[] keys)
        {
            held.Clear();
            heldBefore.Clear();
            held.UnionWith(keys);
        }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                // This returns -1, 0 or 1 at once, while Unity's default Horizontal axis eases
                // towards the held direction (GetAxisRaw does not).
                case "Horizontal": return (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
                case "Jump": return held.Contains(KeyCode.Space) ? 1 : 0;
                default: return 0;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        // Set by Quit; the host stops when it sees it.
        public static bool quitRequested;

        /// <summary>
        /// This only prints and sets a flag for the host, whereas Unity's Application.Quit closes
        /// the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pending;
        public static string activeScene { get; private set; }

        // The host registers how each scene is built, under the name that the scripts load.
        public static void Register(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) pending = sceneName;
            else Console.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        // The scene asked for replaces the whole current one.
        internal static void LoadPending()
        {
            if (pending == null) return;
            Engine.Clear();
            activeScene = pending;
            pending = null;
            scenes[activeScene]();
        }
    }
}
