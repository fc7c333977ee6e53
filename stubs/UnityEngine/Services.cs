// Stand-in for the Unity engine's services (UnityEngine): time, touch and key input set by Host,
// PlayerPrefs in memory, Application writing the URLs it opens and ending the host on Quit,
// Resources loading audio clips from a Resources folder beside the build, and Debug.Log.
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

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Began;

        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(keys, key) >= 0;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Host.Out.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            Host.Out.WriteLine("[quit]");
            Host.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.wav beside the build as an AudioClip named after its path, with
        /// the length its header gives; null where there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (typeof(T) != typeof(AudioClip) || !File.Exists(file)) return null;
            byte[] wav = File.ReadAllBytes(file);
            float length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28);
            return new AudioClip(path, length) as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Out.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}
