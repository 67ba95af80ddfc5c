// Stand-in for the Unity engine: EngineHost, the host's controls (not Unity API): scene and prefab tables, frames, input, test helpers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        public static bool QuitRequested { get; set; }

        static string prefsFolder = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");

        public static string PrefsFolder
        {
            get { return prefsFolder; }
            set
            {
                prefsFolder = value;
                PlayerPrefs.Reload();
            }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Loop.Frame();
            }
        }

        public static void Run(float seconds)
        {
            Step((int)Math.Ceiling(seconds / FrameTime - 0.001));
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Click()
        {
            Input.Click();
        }

        // A listener saved with the scene or prefab, as set in the editor: it calls target's method (with a bool, float, string or object argument if it takes one) and is cloned with it.
        public static void Listen(UnityEngine.Events.UnityEventBase e, Object target, string method, object argument = null)
        {
            e.persistentCalls.Add(new UnityEngine.Events.PersistentCall { target = target, method = method, boolArgument = argument is bool b && b, floatArgument = argument is float f ? f : 0, stringArgument = argument as string, objectArgument = argument as Object });
        }

        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
            Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
            if (!ca.enabled || !cb.enabled)
            {
                return;
            }
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            if (a.activeInHierarchy)
            {
                Loop.Send(a, message, cb);
            }
            if (b.activeInHierarchy)
            {
                Loop.Send(b, message, ca);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in Loop.objects.ToArray())
            {
                Loop.Kill(go);
            }
            Loop.Sweep();
            Loop.objects.Clear();
            Loop.timers.Clear();
            Loop.routines.Clear();
            Loop.delayed.Clear();
            Loop.assets.Clear();
            Loop.building = 0;
            Loop.prefab = 0;
            Loop.frame = 0;
            Loop.pendingScene = null;
            Loop.pendingOp = null;
            Application.loadedLevelName = "";
            Time.time = 0;
            Time.unscaledTime = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            Input.Clear();
        }
    }
}
