// Stand-in for the Unity engine: Debug, one line per message on the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message, Object context = null)
        {
            Console.Out.WriteLine(message ?? "Null");
        }

        public static void LogError(object message, Object context = null)
        {
            Console.Out.WriteLine("Error: " + (message ?? "Null"));
        }
    }
}
