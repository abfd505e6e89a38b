// Stand-in for the Unity engine (UnityEngine): time, screen, input, the application and PlayerPrefs.
// The host program (the Unity player's part) sets time and input and reads what was asked for.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, timeSinceLevelLoad, time;
        public static float timeScale = 1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>
        /// An unknown axis name gives 0 here, unlike Unity, which throws an ArgumentException for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;
        public static string LevelRequested;
        public static bool QuitRequested;
        public static bool isLoadingLevel => LevelRequested != null;

        /// <summary>
        /// This only records the name; Unity loads the scene itself.
        /// </summary>
        public static void LoadLevel(string name) { LevelRequested = name; }
        public static void OpenURL(string url) => EngineHost.Log("URL opened: " + url);
        public static void Quit() { QuitRequested = true; EngineHost.Log("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run; Unity keeps PlayerPrefs in persistent
        /// storage across runs.
        /// </summary>
        public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        static void Set(string key, object value)
        {
            Values[key] = value;
            EngineHost.Log("PlayerPrefs " + key + " = " + System.Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() => Values.Clear();
    }
}
