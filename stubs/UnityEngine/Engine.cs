// Stand-in for the game engine (UnityEngine 4.x), which cannot run here: the frame loop, time, input,
// box physics, stored values, scenes and assets. Engine (scenes and assets registered by name, the
// frame and the focus change) and Input.Feed (the device's touches) are its only additions to the
// engine's surface.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        internal static string levelToLoad;
        internal static double clock;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // The asset's objects leave the scene; Resources.Load hands out the asset.
        public static void AddAsset(string path, GameObject asset)
        {
            objects.RemoveAll(g => Within(g.transform, asset.transform));
            assets[path] = asset;
        }

        static bool Within(Transform t, Transform top) => t == top || t.parent != null && Within(t.parent, top);

        // One frame of 0.02 s of scaled time.
        public static void Frame()
        {
            // Here every frame lasts a fixed 0.02 s times timeScale, and FixedUpdate runs exactly
            // once per frame. In the engine, deltaTime follows real frame time and FixedUpdate
            // runs on its own fixed step, zero or more times a frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            clock += Time.deltaTime;
            Wake();
            foreach (MonoBehaviour b in Active())
                if (!b.started) { b.started = true; b.Send("Start"); }
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Triggers();
            }
            Send("Update");
            foreach (MonoBehaviour b in Active())
                if (b.started) b.RunCoroutines();
            Send("LateUpdate");
            if (levelToLoad != null) Load();
        }

        // The app loses focus and gets it back.
        public static void Focus()
        {
            Send("OnApplicationFocus", false);
            Send("OnApplicationFocus", true);
        }

        // Checked as each object is reached, so one that an earlier script hid gets nothing.
        static IEnumerable<MonoBehaviour> Active() =>
            objects.ToArray().Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Active())
                if (b.started) b.Send(message, args);
        }

        internal static void Wake()
        {
            foreach (MonoBehaviour b in Active())
                if (!b.awake) { b.awake = true; b.Send("Awake"); }
        }

        static void Load()
        {
            string name = levelToLoad;
            levelToLoad = null;
            objects = new List<GameObject>();
            overlapping.Clear();
            Application.loadedLevelName = name;
            // A name with no registered scene still clears every object and becomes
            // loadedLevelName, which leaves an empty level. The engine instead refuses a level
            // that is not in the build and keeps the current one.
            if (scenes.TryGetValue(name, out Action build)) build();
            Wake();
        }

        // Each start of an overlap with a trigger reaches both objects' scripts once.
        static void Triggers()
        {
            List<Collider> colliders = objects.Where(g => g.live).Select(g => g.collider).Where(c => c != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair with a trigger counts here, with no Rigidbody needed. The engine
                    // sends trigger messages only when one of the two objects has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (overlapping.Contains((a, b))) continue;
                    foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>()) s.Send("OnTriggerEnter", b);
                    foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>()) s.Send("OnTriggerEnter", a);
                }
            overlapping = now;
        }

        static bool Overlap(Collider a, Collider b) =>
            N.Vector3.Max(a.min, b.min) is var low && N.Vector3.Min(a.max, b.max) is var high && low.X < high.X && low.Y < high.Y && low.Z < high.Z;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 800 by 480 here, where the engine reports the device's real screen
        /// size.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool pressed;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

        // The device's touches for the next frame; one that begins also presses mouse button 0.
        public static void Feed(Touch[] now)
        {
            touches = now;
            pressed = false;
            foreach (Touch t in now.Where(t => t.phase == TouchPhase.Began))
            {
                pressed = true;
                mousePosition = t.position;
            }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, -1);

        // The nearest active box in the mask, triggers included; a ray starting inside a box misses it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            N.Vector3 from = origin.V, along = N.Vector3.Normalize(direction.V);
            foreach (GameObject g in Engine.objects.Where(g => g.live && (layerMask & 1 << g.layer) != 0))
            {
                Collider box = g.collider;
                if (box == null) continue;
                N.Vector3 t1 = (box.min - from) / along, t2 = (box.max - from) / along;
                N.Vector3 near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
                float enter = Math.Max(near.X, Math.Max(near.Y, near.Z)), exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
                if (enter >= 0 && enter <= exit && enter < maxDistance && (hit.collider == null || enter < hit.distance))
                    hit = new RaycastHit { collider = box, distance = enter, point = Vector3.From(from + along * enter) };
            }
            return hit.collider != null;
        }
    }

    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("url: " + url);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.GetValueOrDefault(path);
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int v ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float v ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key) is string v ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing. In the engine the line shows only in the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
