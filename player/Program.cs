using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using eeGames.Widget;
using Object = UnityEngine.Object;

// The start: loads the title screen, runs the player loop and takes one command a line from stdin.
public static class Program
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    // No button reaches these: only a paid purchase does (the billing callback and the rewards it hands out).
    static readonly HashSet<string> PaidOnly = new HashSet<string> { "BuySucceeded", "FistPurchase", "CashReward", "CarReward", "MapReward", "firstPurchaseReward", "CheckCheckFirstShowAction", "GetFirstPurchaseReward", "PlayAnim" };

    // Nor these: the game calls them only after its own coin, ad, lock or purchase check (the unlock prompt's answers, the ad
    // SDK's callback, what they and the level unlocks, fuel and lives hand out), and each grants coins, unlocks, lives, fuel
    // or level progress.
    static readonly HashSet<string> AfterCheck = new HashSet<string> { "BuyYes", "WatchBuyOk", "OnRewardAdCompleted", "SetUnLock", "SetAdditionUnlock", "SetState", "SetUnlockSuccess", "SkipLevel", "WatchADsdPlayerLife", "AddPlayerLife", "DecreasePLayerLife", "GetCash", "MissionComplete", "SetTrashCurrentWeightChange", "SetMissionCurrentWeightChange", "FreshCollitionTrashInfo", "FreshClearTrashInfo" };

    // A Button's onClick: the calls set in the scene (EngineHost.Listen) and those the game's code adds.
    static readonly FieldInfo SceneCalls = typeof(UnityEventBase).GetField("persistentCalls", All), AddedCalls = typeof(UnityEventBase).GetField("listeners", All);

    // Where the Game assembly's debug symbols place its code: the game's own classes in src/, the library stand-ins in stubs/.
    static readonly MetadataReader Symbols = MetadataReaderProvider.FromPortablePdbStream(File.OpenRead(Path.ChangeExtension(typeof(Garage).Assembly.Location, "pdb"))).GetMetadataReader();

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

    public static void Run(string[] w)
    {
        switch (w[0])
        {
            case "call":
                Type type = TypeOf(w[1]);
                int n = w.Length - 3;
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == w[2] && (x.IsPublic || AddedToButton(x)) && InSrc(x) && !PaidOnly.Contains(x.Name) && !AfterCheck.Contains(x.Name) && x.GetParameters().Count(p => !p.IsOptional) <= n && x.GetParameters().Length >= n)
                    ?? throw new Exception("no method " + w[1] + "." + w[2] + " with " + n + " arguments");
                object[] args = m.GetParameters().Select((p, i) => i < n ? Convert(w[i + 3], p.ParameterType) : p.DefaultValue).ToArray();
                Component target = Find(type, w[1]);
                Tap(target, m.Name);
                object result = m.Invoke(target, args);
                if (m.ReturnType != typeof(void))
                {
                    Console.WriteLine(Show(result));
                }
                break;
            case "get":
                Type t = TypeOf(w[1]);
                object v = typeof(Component).IsAssignableFrom(t) ? Find(t, w[1]) : null;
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
            case "press":
                Named(w[1]).GetComponent<CnControls.DpadAxis>().Press();
                EngineHost.Step();
                break;
            case "release":
                Named(w[1]).GetComponent<CnControls.DpadAxis>().Release();
                EngineHost.Step();
                break;
            case "trigger":
                EngineHost.Trigger(Named(w[1]), Named(w[2]), w.Length < 4 || w[3] != "exit");
                break;
            case "scene":
                Console.WriteLine("scene " + Application.loadedLevelName + ": " + string.Join(", ", Object.FindObjectsOfType<Transform>().Where(x => x.parent == null).Select(x => x.name)));
                break;
            default:
                throw new Exception("unknown command " + w[0] + " (call, get, wait, key, click, press, release, trigger, scene, quit)");
        }
    }

    static Type TypeOf(string name)
    {
        name = name.Split('#')[0];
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

    // The live components of that type: active ones first, then inactive ones under an active root, each in scene order.
    static List<Component> Live(Type type)
    {
        MethodInfo inChildren = typeof(GameObject).GetMethod("GetComponentsInChildren").MakeGenericMethod(type);
        List<Component> found = new List<Component>();
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(x => x.parent == null))
        {
            found.AddRange(((IEnumerable)inChildren.Invoke(root.gameObject, new object[] { true })).Cast<Component>());
        }
        return found.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).ToList();
    }

    // "Type#n": the n-th live component of that type; "Type": the first.
    static Component Find(Type type, string name)
    {
        int n = name.Contains('#') ? int.Parse(name.Split('#')[1]) : 1;
        return Live(type).ElementAtOrDefault(n - 1) ?? throw new Exception("no live " + name);
    }

    // A method wired to buttons runs only if one of them can be tapped: shown, and not under a shown panel (CoveredBy).
    // The tap lands once the panels that hold or cover the button have stopped moving (their show or hide tween).
    static void Tap(Component target, string method)
    {
        Component hidden = null;
        foreach (Button b in Live(typeof(Button)).Cast<Button>().Where(b => Calls(b.onClick, target, method)))
        {
            GameObject cover = b.GetComponent<CoveredBy>()?.panel;
            while (Moving(b.gameObject) || Moving(cover))
            {
                EngineHost.Step();
            }
            if (b.gameObject.activeInHierarchy && !(cover && cover.activeInHierarchy))
            {
                return;
            }
            hidden ??= b;
        }
        if (hidden != null)
        {
            throw new Exception("the button " + hidden.name + (hidden.gameObject.activeInHierarchy ? " is covered by " + hidden.GetComponent<CoveredBy>().panel.name : " is hidden"));
        }
    }

    static bool InSrc(MethodInfo m)
    {
        if (m.Module != typeof(Garage).Module)
        {
            return false;
        }
        DocumentHandle d = Symbols.GetMethodDebugInformation(MetadataTokens.MethodDefinitionHandle(m.MetadataToken)).Document;
        string file = d.IsNil ? "" : Symbols.GetString(Symbols.GetDocument(d).Name);
        return file.LastIndexOf("/src/") > file.LastIndexOf("/stubs/");
    }

    // A non-public method the game's code has added as a listener to a live button (PageNumber's page arrows).
    static bool AddedToButton(MethodInfo m)
    {
        return Live(typeof(Button)).Cast<Button>().Any(b => ((List<Delegate>)AddedCalls.GetValue(b.onClick)).Any(d => d.Method == m));
    }

    static bool Calls(UnityEventBase e, Component target, string method)
    {
        return ((IEnumerable)SceneCalls.GetValue(e)).Cast<object>().Any(c => c.GetType().GetField("target").GetValue(c) == (object)target && (string)c.GetType().GetField("method").GetValue(c) == method)
            || ((List<Delegate>)AddedCalls.GetValue(e)).Any(d => d.Target == (object)target && d.Method.Name == method);
    }

    // A UITween on the object or above it is playing.
    static bool Moving(GameObject go)
    {
        for (Transform t = go ? go.transform : null; t; t = t.parent)
        {
            if (t.GetComponent<UITween>() is UITween u && u.isTweening)
            {
                return true;
            }
        }
        return false;
    }

    static GameObject Named(string name)
    {
        return GameObject.Find(name) ?? throw new Exception("no active object " + name);
    }

    static object Convert(string s, Type t)
    {
        if (s == "null" && !t.IsValueType)
        {
            return null;
        }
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
