// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file in EngineHost.PrefsFolder and written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string File
        {
            get { return Path.Combine(EngineHost.PrefsFolder, "PlayerPrefs.json"); }
        }

        internal static void Reload()
        {
            values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        static string Get(string key, char kind)
        {
            if (values == null)
            {
                Reload();
            }
            return values.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(2) : null;
        }

        static void Set(string key, char kind, string value)
        {
            Get(key, kind);
            values[key] = kind + ":" + value;
            Save();
        }

        /// <summary>
        /// Unity's PlayerPrefs.Save is public and writes to disk only when called or when the
        /// application quits. Here it is private and runs on every Set and on each DeleteKey that
        /// removed a key, and it rewrites the whole file each time.
        /// </summary>
        static void Save()
        {
            Directory.CreateDirectory(EngineHost.PrefsFolder);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString());
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static bool HasKey(string key)
        {
            Get(key, 's');
            return values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        public static void DeleteKey(string key)
        {
            Get(key, 's');
            if (values.Remove(key))
            {
                Save();
            }
        }
    }
}
