// A stand-in for Unity, not Unity: the frame loop, time, keyboard, log, quitting and scene loading.
// Runtime is the stand-in's own door for the host program, which plays the part of the Unity player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int pendingScene = -1;

        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool quit;

        /// <summary>The objects of the loaded scene, prefabs left out.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Registers the code that makes the objects of a scene, as a scene file would.</summary>
        public static void RegisterScene(int index, Action build) => builders[index] = build;

        /// <summary>Takes an object made by a scene builder out of the scene: an asset, never run.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            foreach (Transform child in asset.transform.children) Prefab(child.gameObject);
            objects.Remove(asset);
            return asset;
        }

        /// <summary>Replaces the scene's objects with those of scene index, then runs Awake on them all, then Start.</summary>
        public static void Load(int index)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent is null).ToList()) DestroyNow(root);
            objects.Clear();
            destroys.Clear();
            Physics2D.touching.Clear();
            pendingScene = -1;
            builders[index]();
            foreach (GameObject o in objects.ToList())
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "Awake");
            StartPending();
        }

        internal static void RequestScene(int index) => pendingScene = index;

        /// <summary>One fixed step of 0.02 s: Start, FixedUpdate, physics, Update, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            StartPending();
            foreach (MonoBehaviour behaviour in Running()) Send(behaviour, "FixedUpdate");
            Physics2D.Step();
            StartPending();
            foreach (MonoBehaviour behaviour in Running()) Send(behaviour, "Update");
            foreach (var entry in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }
            Input.previous = new HashSet<KeyCode>(Input.held);
            if (pendingScene >= 0) Load(pendingScene);
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject root) =>
            root.components.OfType<MonoBehaviour>().Concat(root.transform.children.SelectMany(child => Behaviours(child.gameObject)));

        private static List<MonoBehaviour> Active() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static List<MonoBehaviour> Running() => Active().Where(b => b.started).ToList();

        private static void StartPending()
        {
            foreach (MonoBehaviour behaviour in Active())
            {
                if (behaviour.started || !behaviour) continue;
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        /// <summary>Calls a message such as Update by name, private or public, if the behaviour has it and lives.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (!behaviour || !behaviour.gameObject.activeInHierarchy && message != "Awake") return;
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, args);
        }

        internal static void ScheduleDestroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        private static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject o)
            {
                foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
                o.transform.Attach(null);
                objects.Remove(o);
                foreach (Component component in o.components) component.destroyed = true;
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, W, S, A, D, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();

        /// <summary>The host presses these keys anew (all others are released) until the next call.</summary>
        public static void SetKeys(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
            previous.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Runtime.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Runtime.RequestScene(sceneBuildIndex);
    }
}
