// Stand-in for the Unity engine (not Unity itself): time, input, screen, saved prefs and the
// application's system language.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static Vector2? queuedTap;
        static KeyCode? queuedKey;
        static bool mouseDown;
        static KeyCode keyDown;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 can read true here, unlike Unity, which also reports buttons 1 and 2 for
        /// the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && keyDown == key;

        internal static void Queue(Vector2? tap, KeyCode? key)
        {
            if (tap.HasValue) queuedTap = tap;
            if (key.HasValue) queuedKey = key;
        }
        internal static void BeginFrame()
        {
            if (queuedTap.HasValue) { mousePosition = queuedTap.Value; mouseDown = true; }
            if (queuedKey.HasValue) keyDown = queuedKey.Value;
            queuedTap = null; queuedKey = null;
        }
        internal static void EndFrame() { mouseDown = false; keyDown = KeyCode.None; }
        internal static void Reset() { EndFrame(); queuedTap = null; queuedKey = null; mousePosition = new Vector3(0, 0, 0); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>Saved values by key, each kept with its type as Unity does; a missing key reads as 0, 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum SystemLanguage { English = 10, German = 15, Russian = 30 }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
    }
}
