using UnityEngine;

/// <summary>
/// Scene change behind a fade; remembers the scene it left.
/// </summary>
public static class ChangeScene
{
    public static string lastSceneName;

    /// <summary>
    /// The scene is loaded halfway through the time, when the screen is black.
    /// </summary>
    public static void StartChange(string scene, float time)
    {
        lastSceneName = Application.loadedLevelName;
        FadeEffect.DoChangeScene(scene, time / 2, time / 2);
    }
}
