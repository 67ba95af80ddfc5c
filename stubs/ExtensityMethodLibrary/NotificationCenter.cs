// Stand-in for ExtensityMethodLibrary's NotificationCenter: posting a name calls, at once, the method of that name on each live observer registered for it.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public class NotificationCenter
    {
        public class Notification
        {
            public Component sender;
            public string name;
            public Hashtable data;

            public Notification(Component sender, string name, Hashtable data)
            {
                this.sender = sender;
                this.name = name;
                this.data = data;
            }
        }

        static NotificationCenter defaultCenter;
        readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

        public static NotificationCenter DefaultCenter
        {
            get { return defaultCenter ??= new NotificationCenter(); }
        }

        public void AddObserver(Component observer, string name)
        {
            if (!observers.TryGetValue(name, out List<Component> list))
            {
                observers[name] = list = new List<Component>();
            }
            if (!list.Contains(observer))
            {
                list.Add(observer);
            }
        }

        public void PostNotification(Component sender, string name)
        {
            PostNotification(sender, name, null);
        }

        public void PostNotification(Component sender, string name, Hashtable data)
        {
            if (!observers.TryGetValue(name, out List<Component> list))
            {
                return;
            }
            list.RemoveAll(o => o == null);
            Notification note = new Notification(sender, name, data);
            foreach (Component observer in list.ToArray())
            {
                if (observer == null)
                {
                    continue;
                }
                MethodInfo method = FindMethod(observer.GetType(), name);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 1 ? new object[] { note } : null;
                    method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }

        // The method of that name taking nothing or a Notification, public or private, declared on the type or a base.
        static MethodInfo FindMethod(System.Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && (ps.Length == 0 || ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(Notification))))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}
