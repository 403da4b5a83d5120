// Stand-in for Unity's UnityEngine.PlayerPrefs: in memory, written to Host.PrefsFile (one "key<TAB>i|s<TAB>value" line each) when named.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return sValues.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return sValues.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            sValues.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            sValues.Clear();
            Save();
        }

        internal static void Clear() { sValues.Clear(); }

        internal static void Load()
        {
            if (!File.Exists(Host.PrefsFile)) return;
            sValues.Clear();
            foreach (var line in File.ReadAllLines(Host.PrefsFile))
            {
                var parts = line.Split('\t', 3);
                if (parts.Length == 3) sValues[parts[0]] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : Regex.Unescape(parts[2]);
            }
        }

        private static void Set(string key, object value)
        {
            sValues[key] = value;
            // Every change rewrites the whole file at once, unlike Unity, which writes prefs to
            // disk only on PlayerPrefs.Save or when the application quits.
            Save();
        }

        private static void Save()
        {
            if (Host.PrefsFile == null) return;
            var lines = new List<string>();
            foreach (var p in sValues)
                lines.Add(p.Key + "\t" + (p.Value is int ? "i\t" + ((int)p.Value).ToString(CultureInfo.InvariantCulture) : "s\t" + Escape((string)p.Value)));
            File.WriteAllLines(Host.PrefsFile, lines);
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
    }
}
