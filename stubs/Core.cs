// Stand-in for the Unity engine's small services: time, input, screen, application, debug log,
// resources, PlayerPrefs (in memory), math and value types, attributes, LineRenderer, scene loading,
// UnityEvent and the event system. Not the engine: only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // A key the host presses is pressed and released within one frame.
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        // The device's density, set by the host; 0 where it is unknown, as in the engine.
        public static float dpi;
        public static int sleepTimeout = -2;
    }

    public enum SystemLanguage { English, Russian, Ukrainian }

    public static class Application
    {
        public static int targetFrameRate = -1;

        // SYSTEM_LANGUAGE in the environment, else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), out lang) ? lang : SystemLanguage.English;
            }
        }

        public static string persistentDataPath
        {
            // This is a voice-effects folder under the system temp path, created on each read,
            // rather than the app's own data folder.
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "voice-effects")).FullName; }
        }

        /// <summary>
        /// Only prints the address and opens nothing, unlike Unity, which hands it to the system
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        // Art is not shipped: a blank placeholder named by its path.
        public static T Load<T>(string path) where T : Object, new()
        {
            // This never returns null, even for a path that does not exist, whereas Unity returns
            // null when nothing is found at that path.
            return new T { name = path };
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }
        public Vector3 GetPosition(int index) { return positions[index]; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public int GetPositions(Vector3[] result)
        {
            int n = Math.Min(result.Length, positions.Length);
            Array.Copy(positions, result, n);
            return n;
        }
        public void SetPositions(Vector3[] values) { Array.Copy(values, positions, Math.Min(values.Length, positions.Length)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(Engine.IndexOf(sceneName)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public int pixelDragThreshold = 10;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}
