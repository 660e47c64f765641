// Stand-in for UnityEngine.PlayerPrefs: int and string keys kept in PlayerPrefs.json under
// Application.persistentDataPath, loaded on first use and written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static readonly object s_Lock = new object();
        private static Store s_Store;
        private static string s_File;

        private static Store Loaded()
        {
            if (s_Store == null)
            {
                s_File = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                s_Store = File.Exists(s_File)
                    ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(s_File)) ?? new Store()
                    : new Store();
            }
            return s_Store;
        }

        private static void Save()
        {
            File.WriteAllText(s_File, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (s_Lock)
            {
                return Loaded().Ints.TryGetValue(key, out int v) ? v : defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (s_Lock)
            {
                Store s = Loaded();
                s.Strings.Remove(key);
                s.Ints[key] = value;
                // Written to disk at once; Unity keeps changes in memory until PlayerPrefs.Save or
                // quit.
                Save();
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (s_Lock)
            {
                return Loaded().Strings.TryGetValue(key, out string v) ? v : defaultValue;
            }
        }

        public static void SetString(string key, string value)
        {
            lock (s_Lock)
            {
                Store s = Loaded();
                s.Ints.Remove(key);
                s.Strings[key] = value;
                Save();
            }
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                Store s = Loaded();
                return s.Ints.ContainsKey(key) || s.Strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Store s = Loaded();
                s.Ints.Remove(key);
                s.Strings.Remove(key);
                Save();
            }
        }
    }
}
