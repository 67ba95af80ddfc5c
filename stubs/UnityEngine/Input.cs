// Stand-in for the Unity engine: Input, with presses set by the host (EngineHost.PressKey/Click) for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static bool click;
        static bool pendingClick;

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Only button 0 can ever read as pressed here, unlike Unity, which also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && click;
        }

        internal static void Press(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void Click()
        {
            pendingClick = true;
        }

        internal static void NextFrame()
        {
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            click = pendingClick;
            pendingClick = false;
        }

        internal static void Clear()
        {
            NextFrame();
            NextFrame();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        C = 99,
        V = 118
    }
}
