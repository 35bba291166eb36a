// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement, .Events, .Analytics), which these
// machines lack. Not an engine: only the members that the game's scripts call, plus Engine, through which
// the start plays the engine's part (scene builders, frames, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The engine's loop: the loaded scene's objects, their life cycle, Invoke and coroutines.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static string LoadedScene { get; private set; }
        public static bool Idle => pending == null && invokes.Count == 0 && routines.Count == 0;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<(Component target, string method, double due)> invokes = new List<(Component, string, double)>();
        static readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();
        internal static readonly List<Component> toAwake = new List<Component>();
        internal static bool building;
        internal static double now;
        static string pending;

        public static void Register(string scene, Action builder) => builders[scene] = builder;

        /// <summary>Unloads the loaded scene (OnDestroy) and builds the named one, then wakes its objects.</summary>
        public static void Load(string scene)
        {
            pending = null;
            if (!builders.TryGetValue(scene, out var build))
            {
                Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (var c in Scene.SelectMany(o => o.components).ToList()) Call(c, "OnDestroy");
            Scene.Clear();
            invokes.Clear();
            routines.Clear();
            building = true;
            build();
            building = false;
            LoadedScene = scene;
            Awaken();
        }

        internal static void Request(string scene) => pending = scene;

        /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Asset(GameObject prefab)
        {
            Scene.Remove(prefab);
            return prefab;
        }

        public static void Step(float deltaTime)
        {
            if (pending != null) Load(pending);
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                Call(i.target, i.method);
            }
            foreach (var r in routines.Where(r => r.due <= now).ToList())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            foreach (var b in Behaviours()) Call(b, "OnGUI");
        }

        public static void Quit()
        {
            foreach (var b in Behaviours()) Call(b, "OnApplicationQuit");
        }

        internal static void Awaken()
        {
            while (toAwake.Count > 0)
            {
                var c = toAwake[0];
                toAwake.RemoveAt(0);
                if (Scene.Contains(c.gameObject)) Call(c, "Awake");
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            // Any yielded value other than WaitForSeconds, such as null or a nested IEnumerator,
            // resumes the routine on the next frame. Unity instead waits for a yielded nested
            // IEnumerator to finish.
            if (routine.MoveNext()) routines.Add((routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<Behaviour> Behaviours() =>
            Scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();

        /// <summary>Calls a script's message method by name, as the engine does; an exception is logged.</summary>
        internal static void Call(object target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>Copies the object with its components' field values into the scene (Awake, then Start).</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.parent = parent;
            // MemberwiseClone copies each component shallowly, so fields that point at other
            // objects still point at the original's, and no children are copied. Unity copies the
            // whole hierarchy and remaps references within it to the copy.
            foreach (var c in original.components) copy.Attach(c.Clone());
            if (!Engine.building) Engine.Awaken();
            return copy;
        }

        public static T FindObjectOfType<T>() where T : class =>
            Engine.Scene.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (!Engine.building) Engine.Awaken();
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.toAwake.Add(c);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        /// <summary>
        /// Any tag that no active object carries gives null in this stub. Unity also gives null for
        /// an unused tag, but throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            if (c is Behaviour b) b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        public void Translate(Vector3 translation) => position = position + translation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color32
    {
        public byte r, g, b, a;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object { }
    public class Material { public Color32 color; }
    public class Renderer : Behaviour { public Material material = new Material(); }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class LineRenderer : Renderer { }
    public class BoxCollider2D : Behaviour { }
    /// <summary>
    /// Both Play methods have empty bodies, so no sound or particle effect plays, unlike Unity.
    /// </summary>
    public class AudioSource : Behaviour { public void Play() { } }
    public class ParticleSystem : Component { public void Play() { } }
    public static class AudioListener { public static bool pause; }
    /// <summary>
    /// Only logs the call; no state changes and no animation events fire, unlike Unity's Animator.
    /// </summary>
    public class Animator : Behaviour { public void Play(string stateName) => Debug.Log(gameObject.name + " plays " + stateName); }
    public class SerializeField : Attribute { }
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time { public static float deltaTime; }
    public static class Mathf { public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value)); }
    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public enum ScreenOrientation { AutoRotation, Landscape }
    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static int width = 1920, height = 1080;
    }

    /// <summary>The device's OS line, from DEVICE_OS when set (a phone: "Android OS 4.4.2 / API-19 (...)").</summary>
    public static class SystemInfo
    {
        public static string operatingSystem => Environment.GetEnvironmentVariable("DEVICE_OS") ?? Environment.OSVersion.ToString();
    }

    /// <summary>Kept in memory; Save writes them to FilePath, which the next run reads.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slots", "playerprefs.txt");

        public static string FilePath
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
        public static int GetInt(string key, int defaultValue) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue) => Get(key) ?? defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    /// <summary>The player's next IMGUI input, set by the start: it reaches the next OnGUI.</summary>
    public static class GUILayout
    {
        public static string Typed, Clicked;

        public static string TextField(string text)
        {
            var typed = Typed ?? text;
            Typed = null;
            return typed;
        }

        public static bool Button(string text)
        {
            if (Clicked != text) return false;
            Clicked = null;
            return true;
        }

        public static void Space(float pixels) { }
    }

    /// <summary>The Android plug-in's Java object: each call is printed with its arguments.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("new " + className);
        }

        public void Call(string methodName, params object[] args) =>
            Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public void Dispose() => Debug.Log("release " + className);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in the engine, the scene changes at the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }

    public class UnityEvent<T0, T1>
    {
        Action<T0, T1> calls;
        public void AddListener(Action<T0, T1> call) => calls += call;
        public void Invoke(T0 arg0, T1 arg1) => calls?.Invoke(arg0, arg1);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image => GetComponent<Image>();
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A touch: it reaches onClick only while the button is enabled and its object active.</summary>
        public bool Click()
        {
            if (!enabled || !gameObject.activeSelf) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Behaviour
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>The namespace that WebViewManager names; nothing in it is called.</summary>
    internal static class Analytics { }
}
