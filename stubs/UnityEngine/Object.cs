// Stand-in for the Unity engine: Object, the base of every engine object (null once destroyed, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public string name
        {
            get { return this is Component c && c.go != null ? c.go.name : objectName; }
            set
            {
                if (this is Component c && c.go != null)
                {
                    c.go.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            return Loop.Clone(original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Loop.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Loop.Clone(original, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Loop.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is null)
            {
                return;
            }
            if (t > 0)
            {
                Loop.delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
            else
            {
                Loop.Kill(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
            Loop.Sweep();
        }

        /// <summary>
        /// The root of any object's hierarchy is kept here, unlike Unity, where DontDestroyOnLoad
        /// works only on root GameObjects or their components and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go != null)
            {
                go.transform.root.go.kept = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Loop.Live(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Loop.Live(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }
    }
}
