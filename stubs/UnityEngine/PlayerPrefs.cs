// Stand-in for UnityEngine.PlayerPrefs (Unity engine): values in memory, written through to the text file named by PlayerPrefs.path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>File format: one key a line, "type TAB key TAB value" (type i, f or s); backslash, tab, CR and LF are escaped.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Stand-in specific: the backing file, or null for memory only. Setting it replaces the values with the file's, if it exists.</summary>
        public static string path
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (file == null || !File.Exists(file)) return;
                foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), text = Unescape(parts[2]);
                    switch (parts[0])
                    {
                        case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                        case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                        case "s": values[key] = text; break;
                    }
                }
            }
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);

        static void Set(string key, object value)
        {
            values[key] = value;
            // Each set writes the whole file at once, whereas Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            if (file == null) return;
            var text = new StringBuilder();
            foreach (var pair in values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(file, text.ToString(), Encoding.UTF8);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { result.Append(s[i]); continue; }
                char c = s[++i];
                result.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
            }
            return result.ToString();
        }
    }
}
