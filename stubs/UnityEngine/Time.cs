// Stand-in for the Unity engine: Time, driven by the player loop (one frame = EngineHost.FrameTime unscaled).
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }

        public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }

        public static float fixedDeltaTime { get { return 0.02f * timeScale; } }

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float realtimeSinceStartup { get { return unscaledTime; } }
    }
}
