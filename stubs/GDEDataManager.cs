// Stand-in for the Game Data Editor runtime: reads the game's data file (JSON: each record key maps
// to its fields, the schema name under "_gdeSchema") and keeps saved values in PlayerPrefs under the
// key that a record passes. A colour is saved as text, a Unity object by its resource path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        const string schemaField = "_gdeSchema";
        static Dictionary<string, Dictionary<string, object>> records = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// Reads the data file; a relative path is taken from the program's folder.
        /// </summary>
        public static bool Init(string dataFilePath)
        {
            string path = Path.Combine(AppContext.BaseDirectory, dataFilePath);
            if (!File.Exists(path))
            {
                Debug.LogError("GDE data file not found: " + path);
                return false;
            }
            records = new Dictionary<string, Dictionary<string, object>>();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty record in doc.RootElement.EnumerateObject())
                {
                    var fields = new Dictionary<string, object>();
                    foreach (JsonProperty field in record.Value.EnumerateObject())
                    {
                        fields[field.Name] = ToValue(field.Value);
                    }
                    records[record.Name] = fields;
                }
            }
            return true;
        }

        static object ToValue(JsonElement element)
        {
            int i;
            switch (element.ValueKind)
            {
                case JsonValueKind.Number: return element.TryGetInt32(out i) ? (object)i : element.GetSingle();
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return element.GetRawText();
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            return records.TryGetValue(key, out data);
        }

        /// <summary>
        /// The keys of the records of one schema, in the file's order.
        /// </summary>
        public static List<string> KeysOfSchema(string schema)
        {
            var keys = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, object>> record in records)
            {
                object name;
                if (record.Value.TryGetValue(schemaField, out name) && schema.Equals(name))
                {
                    keys.Add(record.Key);
                }
            }
            return keys;
        }

        /// <summary>
        /// Drops the saved value, so the record's default counts again.
        /// </summary>
        public static void ResetToDefault(string key, string field)
        {
            PlayerPrefs.DeleteKey(key + "_" + field);
        }

        public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

        public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }

        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }

        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }

        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }

        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

        public static Color GetColor(string key, Color defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? ParseColor(PlayerPrefs.GetString(key)) : defaultValue;
        }

        public static void SetColor(string key, Color value)
        {
            PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.r, value.g, value.b, value.a));
        }

        static Color ParseColor(string text)
        {
            string[] parts = text.Split(',');
            Func<int, float> part = i => float.Parse(parts[i], CultureInfo.InvariantCulture);
            return new Color(part(0), part(1), part(2), parts.Length > 3 ? part(3) : 1);
        }

        public static GameObject GetGameObject(string key, GameObject defaultValue) { return GetAsset(key, defaultValue); }

        public static void SetGameObject(string key, GameObject value) { SetAsset(key, value); }

        public static Texture2D GetTexture2D(string key, Texture2D defaultValue) { return GetAsset(key, defaultValue); }

        public static void SetTexture2D(string key, Texture2D value) { SetAsset(key, value); }

        public static Material GetMaterial(string key, Material defaultValue) { return GetAsset(key, defaultValue); }

        public static void SetMaterial(string key, Material value) { SetAsset(key, value); }

        public static AudioClip GetAudioClip(string key, AudioClip defaultValue) { return GetAsset(key, defaultValue); }

        public static void SetAudioClip(string key, AudioClip value) { SetAsset(key, value); }

        static T GetAsset<T>(string key, T defaultValue) where T : UnityEngine.Object
        {
            return PlayerPrefs.HasKey(key) ? Resources.Load<T>(PlayerPrefs.GetString(key)) : defaultValue;
        }

        static void SetAsset(string key, UnityEngine.Object value)
        {
            PlayerPrefs.SetString(key, value == null ? string.Empty : Resources.PathOf(value));
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            return TryGet(dict, key, out value, raw => Convert.ToInt32(raw, CultureInfo.InvariantCulture));
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            return TryGet(dict, key, out value, raw => Convert.ToSingle(raw, CultureInfo.InvariantCulture));
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            return TryGet(dict, key, out value, raw => Convert.ToString(raw, CultureInfo.InvariantCulture));
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            return TryGet(dict, key, out value, raw => Convert.ToBoolean(raw, CultureInfo.InvariantCulture));
        }

        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            return TryGet(dict, key, out value, raw => raw is Color ? (Color)raw : ParseColor((string)raw));
        }

        public static bool TryGetGameObject(this Dictionary<string, object> dict, string key, out GameObject value)
        {
            return TryGet(dict, key, out value, Load<GameObject>);
        }

        public static bool TryGetTexture2D(this Dictionary<string, object> dict, string key, out Texture2D value)
        {
            return TryGet(dict, key, out value, Load<Texture2D>);
        }

        public static bool TryGetMaterial(this Dictionary<string, object> dict, string key, out Material value)
        {
            return TryGet(dict, key, out value, Load<Material>);
        }

        public static bool TryGetAudioClip(this Dictionary<string, object> dict, string key, out AudioClip value)
        {
            return TryGet(dict, key, out value, Load<AudioClip>);
        }

        static T Load<T>(object path) where T : UnityEngine.Object
        {
            T asset = Resources.Load<T>((string)path);
            if (asset == null)
            {
                throw new InvalidCastException("No resource at " + path);
            }
            return asset;
        }

        /// <summary>
        /// True and the value where the field is there and converts, else false and the type's default.
        /// </summary>
        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T value, Func<object, T> convert)
        {
            object raw;
            value = default(T);
            if (!dict.TryGetValue(key, out raw))
            {
                return false;
            }
            try
            {
                value = convert(raw);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is IndexOutOfRangeException)
            {
                return false;
            }
        }
    }
}
