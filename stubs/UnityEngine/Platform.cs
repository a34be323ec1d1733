// Stand-ins for Unity's Time, Application, Screen, PlayerPrefs, Debug, LayerMask, Caching and RuntimePlatform.
// Paths are settings: UNITY_DATA_PATH (default src/Assets), UNITY_STREAMING_ASSETS_PATH, UNITY_PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }
        internal static void Reset() { timeScale = 1f; deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel;

        public static string dataPath { get { return Setting("UNITY_DATA_PATH", FindDataPath); } }
        public static string streamingAssetsPath { get { return Setting("UNITY_STREAMING_ASSETS_PATH", () => Path.Combine(persistentDataPath, "StreamingAssets")); } }
        public static string persistentDataPath
        {
            get
            {
                string p = Setting("UNITY_PERSISTENT_DATA_PATH", () => Path.Combine(Path.GetTempPath(), "TaTaXiYou"));
                Directory.CreateDirectory(p);
                return p;
            }
        }

        static string Setting(string name, Func<string> fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback() : v;
        }

        // src/Assets of the checkout that this program runs from.
        static string FindDataPath()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets"))) return Path.Combine(d.FullName, "src", "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
        }

        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    // Kept in a file in persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values_;
        static string file_;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (values_ == null || file != file_)
            {
                file_ = file;
                values_ = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return values_;
        }
        static void Set(string key, string value) { Values()[key] = value; File.WriteAllText(file_, JsonConvert.SerializeObject(values_)); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Debug
    {
        // Where the log goes; a host or a test may point it elsewhere.
        public static TextWriter writer = Console.Out;
        public static void Log(object message) { writer.WriteLine(message); }
        public static void LogError(object message) { writer.WriteLine("ERROR: " + message); }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers_ = new Dictionary<string, int>();
        // The project's layer names are not in the sources: each name asked for gets the next user layer.
        public static int NameToLayer(string layerName)
        {
            if (!layers_.TryGetValue(layerName, out int layer)) layers_[layerName] = layer = 8 + layers_.Count;
            return layer;
        }
    }

    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }
}
