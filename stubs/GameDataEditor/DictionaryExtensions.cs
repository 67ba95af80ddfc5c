// Stand-in for the Game Data Editor runtime: DictionaryExtensions, typed reads from a record dictionary.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            object o;
            value = false;
            if (!dict.TryGetValue(key, out o) || o == null)
            {
                return false;
            }
            value = Convert.ToBoolean(o);
            return true;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object o;
            value = 0;
            if (!dict.TryGetValue(key, out o) || o == null)
            {
                return false;
            }
            value = Convert.ToInt32(o);
            return true;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object o;
            value = 0f;
            if (!dict.TryGetValue(key, out o) || o == null)
            {
                return false;
            }
            value = Convert.ToSingle(o);
            return true;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            object o;
            dict.TryGetValue(key, out o);
            value = o as string;
            return value != null;
        }

        /// <summary>
        /// A colour is stored as [r, g, b, a].
        /// </summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            object o;
            value = default(Color);
            List<object> c = dict.TryGetValue(key, out o) ? o as List<object> : null;
            if (c == null)
            {
                return false;
            }
            value = new Color(Convert.ToSingle(c[0]), Convert.ToSingle(c[1]), Convert.ToSingle(c[2]), Convert.ToSingle(c[3]));
            return true;
        }

        /// <summary>
        /// Loads the record under key into a new T. On a miss (also a null key) value is a
        /// default-constructed T and the result is false.
        /// </summary>
        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
        {
            value = new T();
            TValue record;
            if (key == null || !dict.TryGetValue(key, out record) || !(record is Dictionary<string, object>))
            {
                return false;
            }
            value.LoadFromDict(key.ToString(), record as Dictionary<string, object>);
            return true;
        }

        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            return TryGetCustom<string, object, T>(dict, key, out value);
        }

        /// <summary>
        /// The field holds a list of record keys, each resolved through GDEDataManager.DataDictionary.
        /// On a miss value is an empty list.
        /// </summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            object o;
            value = new List<T>();
            List<object> keys = dict.TryGetValue(key, out o) ? o as List<object> : null;
            if (keys == null)
            {
                return false;
            }
            foreach (object itemKey in keys)
            {
                T item;
                GDEDataManager.DataDictionary.TryGetCustom(itemKey as string, out item);
                value.Add(item);
            }
            return true;
        }
    }
}
