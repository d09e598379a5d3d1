// Stands in for Unity's PlayerPrefs: strings and ints kept in a small text file in persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> s_prefs;

        static Dictionary<string, object> prefs
        {
            get
            {
                if (s_prefs == null)
                    s_prefs = read();
                return s_prefs;
            }
        }

        static string path { get { return Path.Combine(PlayerLoop.PersistentDataPath, FileName); } }

        // One line a key: key, tab, S or I, tab, value; tabs, newlines and backslashes escaped.
        static Dictionary<string, object> read()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (!File.Exists(path))
                return d;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = unescape(parts[0]);
                if (parts[1] == "I")
                    d[key] = int.Parse(parts[2]);
                else
                    d[key] = unescape(parts[2]);
            }
            return d;
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in prefs)
                sb.Append(escape(p.Key)).Append('\t').Append(p.Value is int ? "I" : "S").Append('\t').Append(p.Value is int ? p.Value.ToString() : escape((string)p.Value)).Append('\n');
            Directory.CreateDirectory(PlayerLoop.PersistentDataPath);
            File.WriteAllText(path, sb.ToString());
        }

        static string escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        internal static void reset()
        {
            s_prefs = null;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (prefs.Remove(key))
                Save();
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value ?? "";
            // Every SetString, SetInt and DeleteKey writes the file at once here; Unity keeps
            // changes in memory until Save or a normal quit.
            Save();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            Save();
        }
    }
}
