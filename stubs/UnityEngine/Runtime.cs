// Stand-in for the Unity engine's runtime services: Time, Application, Screen, Input, Debug,
// PlayerPrefs (in memory, saved to a file the host names), Resources (registered assets and blank art),
// SceneManager (scenes the host registers by name), QualitySettings, RenderSettings and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        static float _deltaTime;
        internal static float fixedAccumulator;
        internal static bool inFixedStep;

        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }

        /// <summary>Stand-in: the length of one frame, from Application.targetFrameRate (30 unset).</summary>
        public static float frameLength
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        internal static void Advance()
        {
            _deltaTime = frameLength * timeScale;
            time += _deltaTime;
            unscaledTime += frameLength;
        }

        internal static void Reset()
        {
            time = unscaledTime = fixedAccumulator = 0;
            timeScale = 1;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>False here; a test may set it to try the phone's controls.</summary>
        public static bool isMobilePlatform;

        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Stand-in: the addresses opened, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32, A = 97, D = 100, RightArrow = 275, LeftArrow = 276
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 rawPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        /// <summary>Settable here: the host and the tests move the pointer.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Settable here: the host and the tests put fingers on the screen.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

        /// <summary>Stand-in: presses or releases a key before the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        /// <summary>Stand-in: presses or releases a mouse button before the next frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mouseHeld[button]) mouseDown[button] = true;
            if (!pressed && mouseHeld[button]) mouseUp[button] = true;
            mouseHeld[button] = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            for (int i = 0; i < 3; i++) mouseHeld[i] = false;
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        /// <summary>Stand-in: where the log goes (the console unless the host or a test says otherwise).</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Output("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>As in Unity, the prefs may be used on the main thread only.</summary>
        static Dictionary<string, object> Values(string method)
        {
            if (!Engine.OnMainThread) throw new InvalidOperationException(method + " can only be called from the main thread.");
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values("GetInt").TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values("SetInt")[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values("GetString").TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value) { Values("SetString")[key] = value; }

        public static bool HasKey(string key) { return Values("HasKey").ContainsKey(key); }

        public static void DeleteAll() { Values("DeleteAll").Clear(); }

        /// <summary>Writes the prefs to the file the host named, if any.</summary>
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" +
                (p.Value is int ? p.Value.ToString() : Uri.EscapeDataString((string)p.Value))));
        }

        /// <summary>Stand-in: names the prefs file (none for null) and loads what it holds.</summary>
        public static void UseFile(string path)
        {
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[p[1]] = p[0] == "i" ? (object)int.Parse(p[2]) : Uri.UnescapeDataString(p[2]);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

        /// <summary>Stand-in: registers an asset under its Resources path.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        internal static void Clear()
        {
            assets.Clear();
            blanks.Clear();
        }

        /// <summary>A registered asset, else a blank placeholder for art, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object o;
            if (assets.TryGetValue(path, out o) && o is T) return (T)o;
            Type t = typeof(T);
            if (t != typeof(Sprite) && t != typeof(Texture) && t != typeof(Texture2D) && t != typeof(AudioClip) && t != typeof(Material))
                return null;
            string key = t.Name + ":" + path;
            if (!blanks.TryGetValue(key, out o))
            {
                o = t == typeof(Texture) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(t, true);
                o.name = path;
                blanks[key] = o;
            }
            return (T)o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(p => p.Key.StartsWith(path + "/") && p.Value is T).Select(p => (T)p.Value).ToArray();
        }

        /// <summary>Live objects and prefabs, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.AllComponents<T>().ToArray();
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
    }

    /// <summary>No games service is signed in here, so progress reports fail.</summary>
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static AsyncOperation pendingOp;
        static Scene active;
        static float readyAt;

        /// <summary>Stand-in: an async load takes this long in real time, so it never completes in
        /// the frame that asks for it.</summary>
        const float AsyncLoadSeconds = 0.1f;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>Stand-in: registers the builder of a scene under its name.</summary>
        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene() { return active; }

        /// <summary>Loads at the end of this frame.</summary>
        public static void LoadScene(string name)
        {
            Load(name, 0);
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            return Load(name, AsyncLoadSeconds);
        }

        static AsyncOperation Load(string name, float seconds)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return new AsyncOperation();
            }
            pending = name;
            readyAt = Time.unscaledTime + seconds;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void LoadPending()
        {
            if (pending == null || !pendingOp.allowSceneActivation || Time.unscaledTime < readyAt - 1e-5f) return;
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null;
            if (sceneUnloaded != null && active.name != null) sceneUnloaded(active);
            Engine.DestroyScene();
            active = new Scene { name = name };
            Engine.Build(scenes[name]);
            op.isDone = true;
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
            readyAt = 0;
            active = new Scene();
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}

// Namespaces the scripts name, with nothing in them that they use.
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.Audio { }
