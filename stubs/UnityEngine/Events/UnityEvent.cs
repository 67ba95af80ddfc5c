// Stand-in for the Unity engine: UnityEvent and UnityAction, with runtime listeners and the persistent (serialized) ones a scene or prefab holds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        // Serialized calls: cloned with their object, and pointed at the clone's own parts.
        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target)
                {
                    MethodInfo m = call.target.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Type p = m.GetParameters().Length == 0 ? null : m.GetParameters()[0].ParameterType;
                    object arg = p == null ? null : p == typeof(bool) ? call.boolArgument : p == typeof(float) ? call.floatArgument : p == typeof(string) ? call.stringArgument : (object)call.objectArgument;
                    m.Invoke(call.target, arg == null ? null : new[] { arg });
                }
            }
        }
    }

    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string method;
        public bool boolArgument;
        public float floatArgument;
        public string stringArgument;
        public Object objectArgument;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (Delegate call in listeners.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            // Persistent calls here always get their stored argument and never arg0, unlike Unity,
            // where a persistent listener set as dynamic receives the value passed to Invoke.
            InvokePersistent();
            foreach (Delegate call in listeners.ToArray())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
