// Stand-in for the Unity engine: Resources (prefabs from EngineHost.Prefabs, text files beside the build, blank placeholders) and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && EngineHost.Prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                if (!Loop.assets.TryGetValue(path, out GameObject go) || !go)
                {
                    Loop.prefab++;
                    try
                    {
                        Loop.assets[path] = go = build();
                    }
                    finally
                    {
                        Loop.prefab--;
                    }
                }
                return go;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    }
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            // For any other type with no asset, this creates a new blank instance named after the
            // last path part, unlike Unity, which returns null when nothing is found at the path.
            Object placeholder = (Object)Activator.CreateInstance(type);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
