// Stand-in for the Unity engine's Time, Debug, Application, Screen, SystemInfo, PlayerPrefs and Input (headless).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // Real elapsed time, advanced by the host once per frame.
    public static class Time
    {
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    // Prints to standard output; safe from any thread.
    public static class Debug
    {
        static readonly object gate = new object();

        static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }

    public enum SystemLanguage { Chinese = 6, English = 10 }

    public static class Application
    {
        static string root;
        public static int targetFrameRate { get; set; } = 50;
        /// <summary>
        /// Always English in this stub, unlike Unity, which reports the language of the device.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string dataPath => Path.Combine(Root, "002_MyFramework").Replace('\\', '/');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static string persistentDataPath
        {
            get
            {
                string p = Path.Combine(Path.GetTempPath(), "game-persistent").Replace('\\', '/');
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Only sets a flag for the host to read, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }

        // The repository root: GAME_ROOT, else the folder above the program (or the current folder) that holds Game.csproj.
        static string Root
        {
            get
            {
                if (root != null) return root;
                string env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return root = Path.GetFullPath(env);
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return root = d.FullName;
                return root = Directory.GetCurrentDirectory();
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a 1080 by 1920 portrait size, unlike Unity, which reports the real screen or
        /// window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        // A stable id of this machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in h) sb.Append(b.ToString("x2"));
                    return sb.ToString();
                }
            }
        }
    }

    // In memory; cleared by Host.Reset.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { lock (values) return values.TryGetValue(key, out object v) && v is T t ? t : def; }
        static void Set(string key, object v) { lock (values) values[key] = v; }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        internal static void DeleteAll() { lock (values) values.Clear(); }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { A = 97, D = 100, F = 102, G = 103, H = 104, Q = 113, S = 115, W = 119 }

    // One pointer (mouse button 0 and one touch), driven by the host's Click; no keys are ever down.
    public static class Input
    {
        // 0 none, 1 pressed this frame, 3 released this frame.
        internal static int pointer;

        /// <summary>
        /// Always the centre of the fixed screen, so every press and touch lands at (540, 960);
        /// Unity reports where the pointer really is.
        /// </summary>
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        public static bool GetMouseButtonDown(int button) => button == 0 && pointer == 1;
        public static bool GetMouseButtonUp(int button) => button == 0 && pointer == 3;
        /// <summary>
        /// Both key queries return false for every key, unlike Unity, which reads the keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => false;
        public static int touchCount => pointer == 0 ? 0 : 1;
        public static Touch GetTouch(int index)
        {
            if (pointer == 0 || index != 0) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = mousePosition, phase = pointer == 1 ? TouchPhase.Began : TouchPhase.Ended };
        }
        public static Touch[] touches => pointer == 0 ? new Touch[0] : new[] { GetTouch(0) };
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }
}
