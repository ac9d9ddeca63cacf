// Stand-in for the Unity engine (not the engine): preferences in memory and in playerprefs.txt in
// the working folder, one "key, type, value" line each, tab-separated.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";
        private static Dictionary<string, object> prefs;

        private static Dictionary<string, object> Prefs => prefs ??= Read();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static int GetInt(string key) => Prefs.GetValueOrDefault(key) is int value ? value : 0;

        public static string GetString(string key) => Prefs.GetValueOrDefault(key) as string ?? "";

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        /// <summary>
        /// Every change is written to the file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        private static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }

        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            if (File.Exists(FileName))
            {
                foreach (string[] line in File.ReadAllLines(FileName).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3))
                {
                    read[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[2];
                }
            }
            return read;
        }

        private static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
    }
}
