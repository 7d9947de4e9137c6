// Stand-in for UnityEngine.PlayerPrefs: a JSON file (playerprefs.json) in the folder named by $PLAYERPREFS_DIR
// (default $HOME/.unity-stand-in). Save writes it; EngineHost.Reset writes unsaved changes as the engine does on
// quit, then reads the file of the current folder again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_File;
        static bool s_Dirty;

        static Store Prefs
        {
            get
            {
                if (s_Store == null)
                {
                    string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                    // The folder is read once, on first access after a Reset. A later change to
                    // PLAYERPREFS_DIR takes effect only after the next Reset.
                    s_File = Path.Combine(string.IsNullOrEmpty(dir) ? EngineHost.HomeFolder : dir, "playerprefs.json");
                    s_Store = File.Exists(s_File) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_File)) : new Store();
                }
                return s_Store;
            }
        }

        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            DeleteKey(key);
            d[key] = value;
            s_Dirty = true;
        }
        static T Get<T>(Dictionary<string, T> d, string key, T defaultValue)
        {
            T v;
            return d.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(Prefs.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Prefs.floats, key, value); }
        public static void SetString(string key, string value) { Set(Prefs.strings, key, value); }
        public static int GetInt(string key) { return Get(Prefs.ints, key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(Prefs.ints, key, defaultValue); }
        public static float GetFloat(string key) { return Get(Prefs.floats, key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(Prefs.floats, key, defaultValue); }
        public static string GetString(string key) { return Get(Prefs.strings, key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(Prefs.strings, key, defaultValue); }

        public static bool HasKey(string key)
        {
            return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        }
        public static void DeleteKey(string key)
        {
            s_Dirty |= Prefs.ints.Remove(key) | Prefs.floats.Remove(key) | Prefs.strings.Remove(key);
        }
        public static void DeleteAll()
        {
            Prefs.ints.Clear();
            Prefs.floats.Clear();
            Prefs.strings.Clear();
            s_Dirty = true;
        }

        public static void Save()
        {
            Store s = Prefs;
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, JsonSerializer.Serialize(s));
            s_Dirty = false;
        }

        internal static void Reset()
        {
            if (s_Dirty)
                Save();
            s_Store = null;
        }
    }
}
