// Stand-in for the Unity engine's PlayerPrefs (plain replacement; draws nothing).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // type is 'i', 'f' or 's'
        static SortedDictionary<string, KeyValuePair<char, string>> prefs;
        const string FileName = "playerprefs.txt";

        static SortedDictionary<string, KeyValuePair<char, string>> Prefs
        {
            get { if (prefs == null) Reload(); return prefs; }
        }

        /// <summary>
        /// Prefs live in one tab-separated UTF-8 text file under Application.persistentDataPath,
        /// one line per key with its type letter, key and value; Unity keeps them in the registry
        /// on Windows and in a plist on macOS instead. Reloading drops any change not yet saved.
        /// </summary>
        internal static void Reload()
        {
            prefs = new SortedDictionary<string, KeyValuePair<char, string>>(System.StringComparer.Ordinal);
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1) continue;
                prefs[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Prefs)
                sb.Append(p.Value.Key).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static bool TryGet(string key, char type, out string value)
        {
            KeyValuePair<char, string> v;
            value = null;
            if (key == null || !Prefs.TryGetValue(key, out v) || v.Key != type) return false;
            value = v.Value;
            return true;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            Prefs[key] = new KeyValuePair<char, string>('i', value.ToString(CultureInfo.InvariantCulture));
        }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return TryGet(key, 'f', out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return TryGet(key, 's', out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value)
        {
            Prefs[key] = new KeyValuePair<char, string>('s', value ?? "");
        }
        public static bool HasKey(string key) => key != null && Prefs.ContainsKey(key);
    }
}
