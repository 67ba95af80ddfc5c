// Stand-in for the Unity engine: Application (scene loading through EngineHost.Scenes, applied at the next frame, an async one a few frames later).
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            Loop.pendingScene = name;
            Loop.pendingOp = null;
        }

        // The host sees the request in EngineHost.QuitRequested.
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return Loop.pendingOp = new AsyncOperation();
        }
    }
}
