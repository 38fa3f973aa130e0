// Stand-in for UnityEngine's PlayerPrefs (engine stand-in; see README): a plain text file under
// Application.persistentDataPath, written through on every change. One line a key: type, key, value (tab separated).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        private static Dictionary<string, object> s_Values;
        private static string s_Path;

        /// <summary>
        /// Not a Unity member: drops the cached values and rereads the file, skipping lines that do
        /// not hold three tab-separated fields; the Values getter runs it on first use.
        /// </summary>
        internal static void Reload()
        {
            s_Values = new Dictionary<string, object>();
            s_Path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(s_Path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(s_Path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        s_Values[key] = value;
                        break;
                }
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    Reload();
                }
                return s_Values;
            }
        }

        /// <summary>
        /// Rewrites the whole file from the cache after each change, whereas Unity writes its
        /// preferences to disk only on Save or when the application quits.
        /// </summary>
        private static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(Format(kv.Value))).Append('\n');
            }
            File.WriteAllText(s_Path, sb.ToString(), Encoding.UTF8);
        }

        private static string Format(object value)
        {
            return value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    c = s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i];
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static string GetString(string key)
        {
            return Get(key, "");
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Write();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        // For the host's "prefs" command (not Unity's): every key and its value as text, sorted by key.
        public static IEnumerable<KeyValuePair<string, string>> All()
        {
            var keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string k in keys)
            {
                yield return new KeyValuePair<string, string>(k, Format(s_Values[k]));
            }
        }
    }
}
