// Stands in for UnityEngine.PlayerPrefs: kept in memory, stored as PlayerPrefs.json in the data folder on
// Save() and on quit.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        internal static Dictionary<string, int> s_Ints;
        private static Dictionary<string, string> s_Strings;

        private class Stored
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static void Load()
        {
            if (s_Ints != null)
            {
                return;
            }
            Stored stored = null;
            if (File.Exists(FilePath))
            {
                stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
            }
            s_Ints = stored != null && stored.ints != null ? stored.ints : new Dictionary<string, int>();
            s_Strings = stored != null && stored.strings != null ? stored.strings : new Dictionary<string, string>();
        }

        private static void Forget(string key)
        {
            s_Ints.Remove(key);
            s_Strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Load();
            Forget(key);
            s_Ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            Forget(key);
            s_Strings[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            Load();
            string value;
            return s_Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void Save()
        {
            Load();
            Stored stored = new Stored { ints = s_Ints, strings = s_Strings };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
