// Plain stand-in for the Unity engine (which can't run here): PlayerPrefs, kept in the file
// persistentDataPath/playerprefs.txt (one "key<TAB>type<TAB>value" line each, escaped), written at every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";

        sealed class Entry
        {
            public char Type;   // 'i' int, 's' string
            public string Value;
        }

        static Dictionary<string, Entry> s_Entries;
        static string s_LoadedFrom;

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e = Find(key, 'i');
            return e == null ? defaultValue : int.Parse(e.Value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            Entry e = Find(key, 's');
            return e == null ? defaultValue : e.Value;
        }

        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        // Forget the cached values: the next access reads the file again.
        internal static void Invalidate()
        {
            s_Entries = null;
            s_LoadedFrom = null;
        }

        static Entry Find(string key, char type)
        {
            Load();
            Entry e;
            if (key == null || !s_Entries.TryGetValue(key, out e) || e.Type != type)
                return null;
            return e;
        }

        /// <summary>
        /// Each Set rewrites the whole file, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, char type, string value)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            Load();
            s_Entries[key] = new Entry { Type = type, Value = value };
            Write();
        }

        static string FilePath(string dir) { return Path.Combine(dir, FileName); }

        static void Load()
        {
            string dir = Application.persistentDataPath;
            if (s_Entries != null && s_LoadedFrom == dir)
                return;
            s_Entries = new Dictionary<string, Entry>();
            s_LoadedFrom = dir;
            string path = FilePath(dir);
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[1].Length != 1)
                    continue;
                s_Entries[Unescape(parts[0])] = new Entry { Type = parts[1][0], Value = Unescape(parts[2]) };
            }
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Entry> pair in s_Entries)
                sb.Append(Escape(pair.Key)).Append('\t').Append(pair.Value.Type).Append('\t').Append(Escape(pair.Value.Value)).Append('\n');
            File.WriteAllText(FilePath(s_LoadedFrom), sb.ToString(), new UTF8Encoding(false));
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
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
