using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: loads the title screen, runs the player loop and takes one command a line from stdin.
public static class Program
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    // No button reaches these: only a paid purchase does (the billing callback and the rewards it hands out).
    static readonly HashSet<string> PaidOnly = new HashSet<string> { "BuySucceeded", "FistPurchase", "CashReward", "CarReward", "MapReward", "firstPurchaseReward" };

    public static int Main()
    {
        GameScenes.Register();
        Application.LoadLevel("Cover");
        EngineHost.Run(0.5f);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
            {
                continue;
            }
            if (w[0] == "quit")
            {
                break;
            }
            try
            {
                Run(w);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        return 0;
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "call":
                Type type = TypeOf(w[1]);
                int n = w.Length - 3;
                MethodInfo m = type.GetMethods(All).FirstOrDefault(x => x.Name == w[2] && !x.IsStatic && !PaidOnly.Contains(x.Name) && x.GetParameters().Count(p => !p.IsOptional) <= n && x.GetParameters().Length >= n)
                    ?? throw new Exception("no method " + w[1] + "." + w[2] + " with " + n + " arguments");
                object[] args = m.GetParameters().Select((p, i) => i < n ? Convert(w[i + 3], p.ParameterType) : p.DefaultValue).ToArray();
                object result = m.Invoke(Find(type), args);
                if (m.ReturnType != typeof(void))
                {
                    Console.WriteLine(Show(result));
                }
                break;
            case "get":
                Type t = TypeOf(w[1]);
                object v = typeof(Component).IsAssignableFrom(t) ? Find(t) : null;
                foreach (string name in w[2].Split('.'))
                {
                    if (v is IList list && int.TryParse(name, out int index))
                    {
                        v = list[index];
                        continue;
                    }
                    Type vt = v == null ? t : v.GetType();
                    MemberInfo member = vt.GetMember(name, All).FirstOrDefault() ?? throw new Exception("no member " + name + " in " + vt.Name);
                    v = member is FieldInfo f ? f.GetValue(v) : ((PropertyInfo)member).GetValue(v);
                }
                Console.WriteLine(w[2] + " = " + Show(v));
                break;
            case "wait":
                EngineHost.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(w[1]));
                EngineHost.Step();
                break;
            case "click":
                EngineHost.Click();
                EngineHost.Step();
                break;
            case "trigger":
                EngineHost.Trigger(Named(w[1]), Named(w[2]), w.Length < 4 || w[3] != "exit");
                break;
            case "scene":
                Console.WriteLine("scene " + Application.loadedLevelName + ": " + string.Join(", ", Object.FindObjectsOfType<Transform>().Where(x => x.parent == null).Select(x => x.name)));
                break;
            default:
                throw new Exception("unknown command " + w[0] + " (call, get, wait, key, click, trigger, scene, quit)");
        }
    }

    static Type TypeOf(string name)
    {
        foreach (Assembly a in new[] { typeof(Garage).Assembly, typeof(Object).Assembly })
        {
            Type t = a.GetTypes().FirstOrDefault(x => x.Name == name);
            if (t != null)
            {
                return t;
            }
        }
        throw new Exception("no type " + name);
    }

    // The live component of that type: an active one first, else an inactive one under an active root.
    static Component Find(Type type)
    {
        MethodInfo inChildren = typeof(GameObject).GetMethod("GetComponentsInChildren").MakeGenericMethod(type);
        List<Component> found = new List<Component>();
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(x => x.parent == null))
        {
            found.AddRange(((IEnumerable)inChildren.Invoke(root.gameObject, new object[] { true })).Cast<Component>());
        }
        return found.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault() ?? throw new Exception("no live " + type.Name);
    }

    static GameObject Named(string name)
    {
        return GameObject.Find(name) ?? throw new Exception("no active object " + name);
    }

    static object Convert(string s, Type t)
    {
        if (t == typeof(GameObject))
        {
            return Named(s);
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            return Named(s).GetComponent(t.Name);
        }
        return t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
    }

    static string Show(object v)
    {
        if (v is Object o)
        {
            return o ? o.name : "null";
        }
        if (v is IEnumerable e && !(v is string))
        {
            return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
        }
        return v == null ? "null" : System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
    }
}
