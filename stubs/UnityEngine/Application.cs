// Stands in for UnityEngine.Application, Debug, PlayerPrefs, Resources and TextAsset. OpenURL opens nothing;
// Quit is only recorded (quitRequested). Debug lines go to Host.log. PlayerPrefs live in one file under
// persistentDataPath, written on every Set. Resources.Load reads text files from Resources/ beside the program,
// else returns what the host registered. No asset bundles, no log callbacks, no console colours.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Settable here, though read-only in Unity; the default is a data folder under the current
        /// directory.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "data");
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) { }
        public static void Quit() => quitRequested = true;
        internal static void Clear() { quitRequested = false; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.log?.WriteLine(message);
        public static void LogWarning(object message) => Host.log?.WriteLine("Warning: " + message);
        public static void LogError(object message) => Host.log?.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loaded;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                // The prefs are read from disk again whenever persistentDataPath points at a
                // different file than the one last loaded.
                if (values != null && loaded == File) return values;
                loaded = File;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(loaded))
                    foreach (string line in System.IO.File.ReadAllLines(loaded))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add((kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                    + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(loaded, lines);
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        internal static void Clear() { values = null; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase), files = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            if (files.TryGetValue(path, out Object a) && a != null) return a;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (Directory.Exists(dir))
            {
                // Text assets are .txt files, matched without regard to case as the player's asset index does.
                string found = Array.Find(Directory.GetFiles(dir, "*.txt"), f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
                // Unity also loads .json, .csv, .xml and .bytes files as TextAssets, but only .txt
                // files are looked for here.
                if (found != null) return files[path] = new TextAsset(System.IO.File.ReadAllText(found)) { name = name };
            }
            return assets.TryGetValue(path, out a) && a != null ? a : null;
        }

        public static void Register(string path, Object asset) { assets[path] = asset; }
        internal static void Clear() { assets.Clear(); files.Clear(); }
    }

    public class TextAsset : Object
    {
        readonly string text;
        /// <summary>
        /// Unity's TextAsset has a text property, and this one has none; the content is reached
        /// only through ToString, which returns it as Unity's does.
        /// </summary>
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }
}
