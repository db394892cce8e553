// Stand-in for the Unity engine, not the engine: time, input, saved settings, logging and the
// small application-wide switches that the scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime { get; private set; }
        /// <summary>Scaled seconds since the start; Invoke and WaitForSeconds count in these.</summary>
        public static float time { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0f; time = 0f; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        /// <summary>Host side: every message logged since the last reset.</summary>
        public static readonly List<string> logs = new List<string>();

        public static void Log(object message) => Write(message?.ToString());
        public static void LogError(object message) => Write("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        private static void Write(string line)
        {
            logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        /// <summary>Host side: set once Quit is called; the run ends.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public enum KeyCode { None, Alpha1, Alpha2, Alpha3, Alpha4, F, R }

    public static class Input
    {
        private static Touch[] touches = new Touch[0];
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Host side: the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] value) => touches = value;

        /// <summary>Host side: a key pressed in the coming frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static IEnumerable<Touch> all => touches;

        internal static void EndFrame()
        {
            touches = new Touch[0];
            keysDown.Clear();
        }
    }

    /// <summary>
    /// Settings kept by key. Save writes them to the file at path (PLAYERPREFS_PATH, else a file in
    /// the user's local application data), which the next start reads back.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");

        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values => values ??= Load();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            var lines = new List<string>();
            foreach (var pair in Values)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        /// <summary>Host side: forgets what is in memory, so the next read loads the file again, as at a new start.</summary>
        public static void Reload() => values = null;

        private static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (!File.Exists(path)) return loaded;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                loaded[parts[0]] = parts[1] == "int"
                    ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            return loaded;
        }
    }
}
