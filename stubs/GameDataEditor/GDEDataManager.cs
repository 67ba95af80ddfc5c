// Stand-in for the Game Data Editor runtime: GDEDataManager, the data table read from Resources and the saved values kept in PlayerPrefs.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();
        static Dictionary<string, List<string>> schemaKeys = new Dictionary<string, List<string>>();

        public static Dictionary<string, object> DataDictionary
        {
            get { return dataDictionary; }
        }

        /// <summary>
        /// Reads the text asset dataFilePath (plain JSON: record key -> fields, with "_gdeSchema"
        /// naming the schema). The encrypted flag is ignored.
        /// </summary>
        public static bool Init(string dataFilePath, bool encrypted)
        {
            TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
            if (asset == null)
            {
                return false;
            }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                dataDictionary = (Dictionary<string, object>)ToValue(doc.RootElement);
            }
            schemaKeys = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, object> pair in dataDictionary)
            {
                Dictionary<string, object> record = pair.Value as Dictionary<string, object>;
                string schema;
                if (record != null && record.TryGetString("_gdeSchema", out schema))
                {
                    if (!schemaKeys.ContainsKey(schema))
                    {
                        schemaKeys[schema] = new List<string>();
                    }
                    schemaKeys[schema].Add(pair.Key);
                }
            }
            return true;
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dict[p.Name] = ToValue(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(ToValue(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n))
                    {
                        return n;
                    }
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object value;
            dataDictionary.TryGetValue(key, out value);
            data = value as Dictionary<string, object>;
            return data != null;
        }

        /// <summary>
        /// Keys of the schema in file order; an empty list when there are none.
        /// </summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            List<string> keys;
            if (schemaKeys.TryGetValue(schema, out keys))
            {
                dataKeys = new List<string>(keys);
                return true;
            }
            dataKeys = new List<string>();
            return false;
        }

        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }

        public static int GetInt(string key, int defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal);
        }

        public static void SetInt(string key, int val)
        {
            PlayerPrefs.SetInt(key, val);
        }

        public static float GetFloat(string key, float defaultVal)
        {
            return PlayerPrefs.GetFloat(key, defaultVal);
        }

        public static void SetFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(key, val);
        }

        public static bool GetBool(string key, bool defaultVal)
        {
            return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool val)
        {
            PlayerPrefs.SetInt(key, val ? 1 : 0);
        }

        public static string GetString(string key, string defaultVal)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultVal;
        }

        public static void SetString(string key, string val)
        {
            PlayerPrefs.SetString(key, val);
        }

        /// <summary>
        /// Saved as "r,g,b,a".
        /// </summary>
        public static Color GetColor(string key, Color defaultVal)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            string[] parts = PlayerPrefs.GetString(key).Split(',');
            return new Color(ParseFloat(parts[0]), ParseFloat(parts[1]), ParseFloat(parts[2]), ParseFloat(parts[3]));
        }

        public static void SetColor(string key, Color val)
        {
            PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", val.r, val.g, val.b, val.a));
        }

        static float ParseFloat(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A reference is saved as the key of the record it points at.
        /// </summary>
        public static void SetCustom<T>(string key, T val) where T : IGDEData
        {
            PlayerPrefs.SetString(key, val.Key);
        }

        /// <summary>
        /// The record of the saved key, loaded anew; defaultVal itself when nothing is saved.
        /// </summary>
        public static T GetCustom<T>(string key, T defaultVal) where T : IGDEData, new()
        {
            T val;
            if (PlayerPrefs.HasKey(key) && dataDictionary.TryGetCustom(PlayerPrefs.GetString(key), out val))
            {
                return val;
            }
            return defaultVal;
        }

        /// <summary>
        /// A list is saved as its record keys joined by ','.
        /// </summary>
        public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
        {
            List<string> keys = new List<string>();
            foreach (T item in val)
            {
                keys.Add(item.Key);
            }
            PlayerPrefs.SetString(key, string.Join(",", keys));
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultVal;
            }
            List<T> list = new List<T>();
            foreach (string itemKey in PlayerPrefs.GetString(key).Split(','))
            {
                T item;
                dataDictionary.TryGetCustom(itemKey, out item);
                list.Add(item);
            }
            return list;
        }
    }
}
