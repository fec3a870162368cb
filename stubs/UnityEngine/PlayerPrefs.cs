// Stand-in for the Unity engine's PlayerPrefs: typed int, float and string values kept in a plain
// text file, one "KEY TYPE VALUE" a line, that a person can read and edit. Its path is a start
// setting.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values = new Dictionary<string, object>();
        private static string s_Path;

        /// <summary>The prefs file; setting it reads the file, when there is one.</summary>
        public static string path
        {
            get { return s_Path; }
            set
            {
                s_Path = value;
                s_Values.Clear();
                if (!File.Exists(value)) return;
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] parts = line.Split(' ', 3);
                    if (parts.Length < 3) continue;
                    switch (parts[1])
                    {
                        case "int": s_Values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture); break;
                        case "float": s_Values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture); break;
                        default: s_Values[parts[0]] = parts[2]; break;
                    }
                }
            }
        }

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void SetString(string key, string value) { s_Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

        public static void DeleteAll() { s_Values.Clear(); }

        public static void Save()
        {
            // Without a path set, Save writes nothing in this stub, unlike Unity, which always
            // writes to its own store.
            if (s_Path == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in s_Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + " " + type + " " + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
            }
            File.WriteAllLines(s_Path, lines);
        }
    }
}
