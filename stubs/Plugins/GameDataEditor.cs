// A plain, small stand-in for the GameDataEditor runtime (an asset-store plug-in that can't be had
// here), written from the calls that the game's generated record classes in src/GameDataEditor make.
//
// The data lives in two layers:
//   * defaults: one dictionary per record key, read by Init from Resources/<file>.json next to the
//     program (the game ships it as src/Resources/gde_data.json);
//   * overrides: one value per (record key, field), written by the Set* calls and removed by
//     ResetToDefault. They live in memory only (nothing in the game calls a setter).
// A list of records is stored as a list of record keys; reading it builds each record from its key.

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Base of every generated record class. The constructor loads the record: it fetches the
    /// record's default dictionary (null for a key the data file does not hold) and hands it to
    /// LoadFromDict, which lays the saved overrides over it.
    /// </summary>
    public abstract class IGDEData
    {
        protected string _key;

        public string Key { get { return _key; } }

        protected IGDEData(string key)
        {
            _key = key;
            Dictionary<string, object> dict;
            GDEDataManager.Get(key, out dict);
            LoadFromDict(key, dict);
        }

        public abstract Dictionary<string, object> SaveToDict();
        public abstract void UpdateCustomItems(bool rebuildKeyList);
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class GDEDataManager
    {
        static readonly object Sync = new object();

        static string s_LoadedPath;
        static Dictionary<string, Dictionary<string, object>> s_Records = new Dictionary<string, Dictionary<string, object>>();
        static readonly Dictionary<string, Dictionary<string, object>> s_Overrides = new Dictionary<string, Dictionary<string, object>>();
        static readonly Dictionary<string, HashSet<string>> s_KeysBySchema = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// Reads &lt;program folder&gt;/Resources/&lt;dataFilePath&gt;.json. The file is parsed once and
        /// kept, so calling Init again with the same file costs nothing. Only plain files are
        /// supported. Returns false, with an error line, when the file is missing or unreadable.
        /// </summary>
        public static bool Init(string dataFilePath, bool encrypted)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", dataFilePath + ".json");
            lock (Sync)
            {
                if (s_LoadedPath == path)
                    return true;

                if (encrypted)
                {
                    Debug.LogError("GDEDataManager: encrypted data is not supported (" + dataFilePath + ")");
                    return false;
                }

                if (!File.Exists(path))
                {
                    Debug.LogError("GDEDataManager: data file not found: " + path);
                    return false;
                }

                Dictionary<string, object> root;
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                        root = ToValue(doc.RootElement) as Dictionary<string, object>;
                }
                catch (Exception e) when (e is JsonException || e is IOException)
                {
                    Debug.LogError("GDEDataManager: cannot read " + path + ": " + e.Message);
                    return false;
                }
                if (root == null)
                {
                    Debug.LogError("GDEDataManager: " + path + " does not hold a JSON object");
                    return false;
                }

                var records = new Dictionary<string, Dictionary<string, object>>();
                foreach (KeyValuePair<string, object> entry in root)
                {
                    var record = entry.Value as Dictionary<string, object>;
                    if (record != null)
                        records[entry.Key] = record;
                }
                s_Records = records;
                s_LoadedPath = path;
                return true;
            }
        }

        /// <summary>JSON to plain values: objects, arrays, long or double, string, bool, null.</summary>
        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        list.Add(ToValue(item));
                    return list;
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l))
                        return l;
                    return e.GetDouble();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>Notes that a key belongs to a schema. Repeats are harmless.</summary>
        public static void RegisterItem(string schemaName, string key)
        {
            if (schemaName == null || key == null)
                return;
            lock (Sync)
            {
                HashSet<string> keys;
                if (!s_KeysBySchema.TryGetValue(schemaName, out keys))
                    s_KeysBySchema[schemaName] = keys = new HashSet<string>();
                keys.Add(key);
            }
        }

        /// <summary>The record's default dictionary from the data file; null for an unknown key.</summary>
        public static bool Get(string key, out Dictionary<string, object> data)
        {
            data = null;
            if (key == null)
                return false;
            lock (Sync)
                return s_Records.TryGetValue(key, out data);
        }

        /// <summary>Drops the saved override of one field, so the default applies again.</summary>
        public static void ResetToDefault(string key, string fieldName)
        {
            if (key == null || fieldName == null)
                return;
            lock (Sync)
            {
                Dictionary<string, object> fields;
                if (s_Overrides.TryGetValue(key, out fields))
                    fields.Remove(fieldName);
            }
        }

        /// <summary>
        /// Called for each nested record of a list. The nested record keeps its own values through
        /// its own setters, so this only registers it under its schema.
        /// </summary>
        public static void UpdateItem<T>(T item, bool rebuildKeyList) where T : IGDEData
        {
            if (item != null)
                RegisterItem(item.SchemaName(), item.Key);
        }

        static void SetValue(string key, string field, object value)
        {
            if (key == null || field == null)
                return;
            lock (Sync)
            {
                Dictionary<string, object> fields;
                if (!s_Overrides.TryGetValue(key, out fields))
                    s_Overrides[key] = fields = new Dictionary<string, object>();
                fields[field] = value;
            }
        }

        static bool TryGetValue(string key, string field, out object value)
        {
            value = null;
            if (key == null || field == null)
                return false;
            lock (Sync)
            {
                Dictionary<string, object> fields;
                return s_Overrides.TryGetValue(key, out fields) && fields.TryGetValue(field, out value);
            }
        }

        // Each Get returns the saved override when there is one, else the caller's fallback.

        public static int GetInt(string key, string field, int defaultValue)
        {
            object v; int result;
            return TryGetValue(key, field, out v) && GDEValues.TryInt(v, out result) ? result : defaultValue;
        }

        public static float GetFloat(string key, string field, float defaultValue)
        {
            object v; float result;
            return TryGetValue(key, field, out v) && GDEValues.TryFloat(v, out result) ? result : defaultValue;
        }

        public static bool GetBool(string key, string field, bool defaultValue)
        {
            object v; bool result;
            return TryGetValue(key, field, out v) && GDEValues.TryBool(v, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string field, string defaultValue)
        {
            object v; string result;
            return TryGetValue(key, field, out v) && GDEValues.TryString(v, out result) ? result : defaultValue;
        }

        public static Vector4 GetVector4(string key, string field, Vector4 defaultValue)
        {
            object v; Vector4 result;
            return TryGetValue(key, field, out v) && GDEValues.TryVector4(v, out result) ? result : defaultValue;
        }

        public static List<float> GetFloatList(string key, string field, List<float> defaultValue)
        {
            object v; List<float> result;
            return TryGetValue(key, field, out v) && GDEValues.TryFloatList(v, out result) ? result : defaultValue;
        }

        public static List<T> GetCustomList<T>(string key, string field, List<T> defaultValue) where T : IGDEData
        {
            object v; List<T> result;
            return TryGetValue(key, field, out v) && GDEValues.TryCustomList(v, out result) ? result : defaultValue;
        }

        public static List<T> GetUnityObjectList<T>(string key, string field, List<T> defaultValue) where T : UnityEngine.Object
        {
            object v; List<T> result;
            return TryGetValue(key, field, out v) && GDEValues.TryUnityObjectList(v, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, string field, int value) { SetValue(key, field, value); }
        public static void SetFloat(string key, string field, float value) { SetValue(key, field, value); }
        public static void SetBool(string key, string field, bool value) { SetValue(key, field, value); }
        public static void SetString(string key, string field, string value) { SetValue(key, field, value); }
        public static void SetVector4(string key, string field, Vector4 value) { SetValue(key, field, value); }

        public static void SetFloatList(string key, string field, List<float> value)
        {
            SetValue(key, field, value == null ? null : new List<float>(value));
        }

        public static void SetStringList(string key, string field, List<string> value)
        {
            SetValue(key, field, value == null ? null : new List<string>(value));
        }

        /// <summary>Saves the list as the keys of its records.</summary>
        public static void SetCustomList<T>(string key, string field, List<T> value) where T : IGDEData
        {
            SetValue(key, field, GDEValues.Keys(value));
        }

        /// <summary>Saves the list as the names of its objects (their resource names).</summary>
        public static void SetUnityObjectList<T>(string key, string field, List<T> value) where T : UnityEngine.Object
        {
            SetValue(key, field, GDEValues.Names(value));
        }
    }

    /// <summary>Conversions shared by the manager and the dictionary readers.</summary>
    static class GDEValues
    {
        public static bool TryInt(object v, out int result)
        {
            result = 0;
            if (v is int i) { result = i; return true; }
            if (v is long || v is double || v is float)
            {
                result = Convert.ToInt32(v);
                return true;
            }
            return false;
        }

        public static bool TryFloat(object v, out float result)
        {
            result = 0f;
            if (v is float f) { result = f; return true; }
            if (v is long || v is int || v is double)
            {
                result = Convert.ToSingle(v);
                return true;
            }
            return false;
        }

        public static bool TryBool(object v, out bool result)
        {
            result = false;
            if (v is bool b) { result = b; return true; }
            return false;
        }

        public static bool TryString(object v, out string result)
        {
            result = v as string;
            return v == null || result != null;
        }

        public static bool TryVector4(object v, out Vector4 result)
        {
            result = default(Vector4);
            if (v is Vector4 vec) { result = vec; return true; }
            var dict = v as Dictionary<string, object>;
            if (dict == null)
                return false;
            result = new Vector4(Part(dict, "x"), Part(dict, "y"), Part(dict, "z"), Part(dict, "w"));
            return true;
        }

        static float Part(Dictionary<string, object> dict, string name)
        {
            object v; float f;
            return dict.TryGetValue(name, out v) && TryFloat(v, out f) ? f : 0f;
        }

        public static bool TryFloatList(object v, out List<float> result)
        {
            result = null;
            if (v == null) return true;
            if (v is List<float> floats) { result = new List<float>(floats); return true; }
            var list = v as List<object>;
            if (list == null) return false;
            result = new List<float>(list.Count);
            foreach (object item in list)
            {
                float f;
                result.Add(TryFloat(item, out f) ? f : 0f);
            }
            return true;
        }

        public static bool TryStringList(object v, out List<string> result)
        {
            result = null;
            if (v == null) return true;
            if (v is List<string> strings) { result = new List<string>(strings); return true; }
            var list = v as List<object>;
            if (list == null) return false;
            result = new List<string>(list.Count);
            foreach (object item in list)
                result.Add(item as string);
            return true;
        }

        /// <summary>A stored list of record keys becomes a list of records built from those keys.</summary>
        public static bool TryCustomList<T>(object v, out List<T> result) where T : IGDEData
        {
            result = null;
            List<string> keys;
            if (!TryStringList(v, out keys))
                return false;
            if (keys == null)
                return true;
            result = new List<T>(keys.Count);
            foreach (string key in keys)
                result.Add(key == null ? null : Create<T>(key));
            return true;
        }

        static T Create<T>(string key) where T : IGDEData
        {
            try
            {
                return (T)Activator.CreateInstance(typeof(T), key);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>A stored list of resource names becomes the loaded objects (null when missing).</summary>
        public static bool TryUnityObjectList<T>(object v, out List<T> result) where T : UnityEngine.Object
        {
            result = null;
            List<string> names;
            if (!TryStringList(v, out names))
                return false;
            if (names == null)
                return true;
            result = new List<T>(names.Count);
            foreach (string name in names)
                result.Add(name == null ? null : Resources.Load(name) as T);
            return true;
        }

        public static List<string> Keys<T>(List<T> records) where T : IGDEData
        {
            if (records == null)
                return null;
            var keys = new List<string>(records.Count);
            foreach (T record in records)
                keys.Add(record == null ? null : record.Key);
            return keys;
        }

        public static List<string> Names<T>(List<T> objects) where T : UnityEngine.Object
        {
            if (objects == null)
                return null;
            var names = new List<string>(objects.Count);
            foreach (T obj in objects)
                names.Add(obj == null ? null : obj.name);
            return names;
        }
    }

    /// <summary>One-entry dictionaries { key: value } that SaveToDict merges together.</summary>
    public static class ToGDEDictExtensions
    {
        static Dictionary<string, object> One(string key, object value)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        public static Dictionary<string, object> ToGDEDict(this int value, string key) { return One(key, value); }
        public static Dictionary<string, object> ToGDEDict(this float value, string key) { return One(key, value); }
        public static Dictionary<string, object> ToGDEDict(this bool value, string key) { return One(key, value); }
        public static Dictionary<string, object> ToGDEDict(this string value, string key) { return One(key, value); }
        public static Dictionary<string, object> ToGDEDict(this Vector4 value, string key) { return One(key, value); }

        public static Dictionary<string, object> ToGDEDict(this List<float> value, string key)
        {
            return One(key, value == null ? null : new List<float>(value));
        }

        /// <summary>GameObjects are stored by name, as the data file holds them.</summary>
        public static Dictionary<string, object> ToGDEDict(this List<GameObject> value, string key)
        {
            return One(key, GDEValues.Names(value));
        }

        /// <summary>Records are stored by key.</summary>
        public static Dictionary<string, object> ToGDEDict<T>(this List<T> value, string key) where T : IGDEData
        {
            return One(key, GDEValues.Keys(value));
        }
    }

    /// <summary>
    /// Readers for a record dictionary. Each assigns the field's default and returns false when the
    /// dictionary is null, lacks the key, or holds a value of another kind.
    /// </summary>
    public static class GDEDictionaryExtensions
    {
        public static void Merge(this Dictionary<string, object> dict, bool overwrite, Dictionary<string, object> other)
        {
            if (dict == null || other == null)
                return;
            foreach (KeyValuePair<string, object> entry in other)
            {
                if (overwrite || !dict.ContainsKey(entry.Key))
                    dict[entry.Key] = entry.Value;
            }
        }

        static bool Find(Dictionary<string, object> dict, string key, out object value)
        {
            value = null;
            return dict != null && key != null && dict.TryGetValue(key, out value);
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object v; value = 0;
            return Find(dict, key, out v) && GDEValues.TryInt(v, out value);
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object v; value = 0f;
            return Find(dict, key, out v) && GDEValues.TryFloat(v, out value);
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            object v; value = false;
            return Find(dict, key, out v) && GDEValues.TryBool(v, out value);
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            object v; value = null;
            return Find(dict, key, out v) && GDEValues.TryString(v, out value);
        }

        public static bool TryGetVector4(this Dictionary<string, object> dict, string key, out Vector4 value)
        {
            object v; value = default(Vector4);
            return Find(dict, key, out v) && GDEValues.TryVector4(v, out value);
        }

        public static bool TryGetFloatList(this Dictionary<string, object> dict, string key, out List<float> value)
        {
            object v; value = null;
            return Find(dict, key, out v) && GDEValues.TryFloatList(v, out value);
        }

        public static bool TryGetStringList(this Dictionary<string, object> dict, string key, out List<string> value)
        {
            object v; value = null;
            return Find(dict, key, out v) && GDEValues.TryStringList(v, out value);
        }

        public static bool TryGetGameObjectList(this Dictionary<string, object> dict, string key, out List<GameObject> value)
        {
            object v; value = null;
            return Find(dict, key, out v) && GDEValues.TryUnityObjectList(v, out value);
        }

        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData
        {
            object v; value = null;
            return Find(dict, key, out v) && GDEValues.TryCustomList(v, out value);
        }
    }

    public static class GDESchemaExtensions
    {
        /// <summary>
        /// The schema a record class stands for: its type name without the "GDE" prefix and the
        /// "Data" suffix (GDEItemData is "Item", GDECosmeticUnlockDataData is "CosmeticUnlockData").
        /// </summary>
        public static string SchemaName<T>(this T data) where T : IGDEData
        {
            string name = (data != null ? data.GetType() : typeof(T)).Name;
            if (name.StartsWith("GDE", StringComparison.Ordinal))
                name = name.Substring(3);
            if (name.EndsWith("Data", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - 4);
            return name;
        }
    }
}
