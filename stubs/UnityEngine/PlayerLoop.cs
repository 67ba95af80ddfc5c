// Stand-in for the Unity engine: the player loop behind EngineHost (messages, frames, scenes, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Loop
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int building;
        internal static int prefab;
        internal static int frame;
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == args)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        // Calls a method the way the engine does: an exception is logged and the game goes on.
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return null;
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m != null)
            {
                Call(mb, m);
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool found = false;
            foreach (Component c in go.activeInHierarchy ? go.components.ToArray() : new Component[0])
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
                    if (m != null)
                    {
                        Call(mb, m, value);
                    }
                    else if ((m = FindMethod(mb.GetType(), name, 0)) != null)
                    {
                        Call(mb, m);
                    }
                    found |= m != null;
                }
            }
            return found;
        }

        // ---- life cycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                Enable(mb);
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.onEnabled)
            {
                mb.onEnabled = true;
                Message(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Message(mb, "OnDisable");
            }
        }

        static void Activate(GameObject go)
        {
            if (go.destroyed || go.asset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Wake(mb);
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                Activate(t.go);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    routines.RemoveAll(r => r.owner == mb);
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                Deactivate(t.go);
            }
        }

        // Called after an object's own activity or its parent changed; was = activeInHierarchy before.
        internal static void Changed(GameObject go, bool was)
        {
            if (building > 0 || go.asset || was == go.activeInHierarchy)
            {
                return;
            }
            if (was)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        internal static void EndBuild()
        {
            if (--building == 0)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parentT == null)
                    {
                        Activate(go);
                    }
                }
            }
        }

        internal static void Kill(Object o)
        {
            // A Transform is never destroyed on its own here; the call simply returns. Unity
            // instead refuses and logs an error. A Transform is only marked destroyed below,
            // together with its GameObject.
            if (o.destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Kill(c);
                }
                foreach (Transform t in go.transform.children.ToArray())
                {
                    Kill(t.go);
                }
                go.transform.destroyed = true;
            }
            else if (o is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.awoken)
                {
                    Message(mb, "OnDestroy");
                }
            }
            o.destroyed = true;
        }

        // Removes destroyed objects and components (end of frame, DestroyImmediate).
        internal static void Sweep()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed)
                {
                    go.transform.parentT?.children.Remove(go.transform);
                }
                go.components.RemoveAll(c => c.destroyed && !(c is Transform));
            }
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
        }

        // Components (or GameObjects) of a type on active objects of the scene and kept ones.
        internal static IEnumerable<Object> Live(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // ---- frames ----

        static void Each(Func<MonoBehaviour, bool> when, string message)
        {
            foreach (MonoBehaviour mb in Live(typeof(MonoBehaviour)))
            {
                if (mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy && when(mb))
                {
                    Message(mb, message);
                }
            }
        }

        internal static bool Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            if (more)
            {
                r.wait = r.body.Current;
                r.frame = frame;
                r.until = Time.time + ((r.wait as WaitForSeconds)?.seconds ?? 0);
            }
            return more;
        }

        internal static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Time.unscaledTime += EngineHost.FrameTime;
            Input.NextFrame();
            // An async load takes a few frames, its progress rising a tenth a frame; the scene switches after 0.9.
            if (pendingOp != null && pendingOp.progress < 0.85f)
            {
                pendingOp.progress += 0.1f;
            }
            else if (pendingScene != null)
            {
                ApplyLoad();
            }
            Each(mb => !mb.started && (mb.started = true), "Start");
            // FixedUpdate runs exactly once each frame here, between Start and Update, unlike
            // Unity, which runs it on its own fixed timestep zero, one or several times per frame.
            Each(mb => mb.started, "FixedUpdate");
            Each(mb => mb.started, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame >= frame || r.owner.destroyed)
                {
                    continue;
                }
                // Only WaitForSeconds, checked against the until set by Advance, and
                // AsyncOperation really wait here. Any other yielded value, such as a Coroutine,
                // another IEnumerator or WaitForEndOfFrame, resumes on the next frame. Unity
                // instead waits for a nested coroutine to finish and resumes WaitForEndOfFrame at
                // the end of the same frame.
                bool ready = r.wait is WaitForSeconds ? Time.time + 1e-4f >= r.until : !(r.wait is AsyncOperation op) || op.done;
                if (ready && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
            foreach (Timer t in timers.ToArray())
            {
                if (t.at <= Time.time + 1e-4f && timers.Remove(t) && !t.owner.destroyed)
                {
                    MethodInfo m = FindMethod(t.owner.GetType(), t.method, 0);
                    if (m != null)
                    {
                        Call(t.owner, m);
                    }
                }
            }
            foreach (KeyValuePair<Object, float> d in delayed.ToArray())
            {
                if (d.Value <= Time.time + 1e-4f && delayed.Remove(d))
                {
                    Kill(d.Key);
                }
            }
            Each(mb => mb.started, "LateUpdate");
            Sweep();
        }

        internal static void ApplyLoad()
        {
            string name = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null;
            pendingOp = null;
            if (!EngineHost.Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parentT == null && !go.kept && !go.asset)
                {
                    Kill(go);
                }
            }
            Sweep();
            Application.loadedLevelName = name;
            building++;
            try
            {
                build();
            }
            finally
            {
                EndBuild();
            }
            if (op != null)
            {
                op.progress = 1;
                op.done = true;
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject root = original as GameObject ?? (original as Component)?.go;
            if (root == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            try
            {
                GameObject clone = CloneTree(root, map);
                clone.name = root.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c)
                    {
                        CopyFields(c, pair.Value, map);
                    }
                }
                if (position != null)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation;
                }
            }
            finally
            {
                EndBuild();
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name);
            clone.active = original.active;
            clone.layer = original.layer;
            map[original] = clone;
            foreach (Component c in original.components)
            {
                map[c] = clone.AddComponent(c.GetType());
            }
            foreach (Transform t in original.transform.children)
            {
                CloneTree(t.go, map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        // Whether Unity would serialize a field of this type.
        internal static bool Serializable(Type t)
        {
            // Every value type counts as serializable here, so a DateTime, a nullable or a struct
            // without [Serializable] is copied into a clone. Unity does not serialize such fields,
            // so the clone keeps its own initial value.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // A jagged or multidimensional array, or a list of lists, counts as serializable here
            // whenever its innermost element type does, unlike Unity, which serializes none of
            // these nested containers.
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsClass && !t.IsAbstract && (t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
        }

        // The serialized fields of a type: public or [SerializeField] ones, and every field the engine declares.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsPublic || t.Assembly == engine;
                    foreach (CustomAttributeData a in f.CustomAttributes)
                    {
                        marked |= a.AttributeType.Name == "SerializeField";
                    }
                    if (marked && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return n;
            }
            // The copy takes the value's runtime type, so a subclass instance held in a base-class
            // field stays a subclass in the clone, unlike Unity's plain field serialization
            // without [SerializeReference], which stores only the declared type.
            object copyObj = Activator.CreateInstance(v.GetType(), true);
            if (v is IList list)
            {
                foreach (object item in list)
                {
                    ((IList)copyObj).Add(CopyValue(item, map));
                }
            }
            else
            {
                CopyFields(v, copyObj, map);
            }
            return copyObj;
        }
    }
}
