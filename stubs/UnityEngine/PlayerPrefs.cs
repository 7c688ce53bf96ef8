// Stand-in for the Unity engine (not the engine): PlayerPrefs keeps its values in a file
// (PlayerPrefs.txt under Application.persistentDataPath), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefsException : Exception
    {
        /// <summary>
        /// Nothing in this stub throws this, whereas Unity throws it when saved data grows past the
        /// storage limit on platforms that have one.
        /// </summary>
        public PlayerPrefsException(string error) : base(error) { }
    }

    public sealed class PlayerPrefs
    {
        // values are int, float or string
        static Dictionary<string, object> s_kValues;
        static string s_strFile;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void ResetState()
        {
            s_kValues = null;
            s_strFile = null;
        }

        static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (s_kValues != null && s_strFile == file) return s_kValues;
                s_strFile = file;
                s_kValues = new Dictionary<string, object>();
                if (!File.Exists(file)) return s_kValues;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]);
                    string raw = Unescape(parts[2]);
                    if (parts[0] == "i")
                    {
                        int i;
                        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_kValues[key] = i;
                    }
                    else if (parts[0] == "f")
                    {
                        float f;
                        if (float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_kValues[key] = f;
                    }
                    else if (parts[0] == "s") s_kValues[key] = raw;
                }
                return s_kValues;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    if (n == 't') sb.Append('\t');
                    else if (n == 'n') sb.Append('\n');
                    else if (n == 'r') sb.Append('\r');
                    else sb.Append(n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type, raw;
                if (kv.Value is int)
                {
                    type = "i";
                    raw = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (kv.Value is float)
                {
                    type = "f";
                    raw = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "s";
                    raw = (string)kv.Value;
                }
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            string file = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        static void Set(string key, object value)
        {
            if (key == null) return;
            Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            if (key != null && Values.TryGetValue(key, out v) && v is T) return (T)v;
            return defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (key != null && Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
