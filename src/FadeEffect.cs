using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen black fade in unscaled time: darkens, runs its action at the dark point, then clears
/// and removes itself. It keeps running across scene loads and while TimeManager.scale is 0.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    private static FadeEffect changer;
    private Image black;
    private float fadeOut;
    private float fadeIn;
    private float timer;
    private Action atDark;

    /// <summary>
    /// After delay, fades out and in over duration and sends methodName to target at the dark point.
    /// </summary>
    public static void DoFade(float duration, GameObject target, string methodName, float delay)
    {
        Play(delay, duration / 2, () => target.SendMessage(methodName), duration / 2);
    }

    /// <summary>
    /// Fades out, loads the scene at the dark point, fades in. Calls made while a change is under
    /// way are ignored (Loading calls this every frame once its time is up).
    /// </summary>
    public static void DoChangeScene(string scene, float fadeOut, float fadeIn)
    {
        if (changer)
        {
            return;
        }
        changer = Play(0, fadeOut, () => Application.LoadLevel(scene), fadeIn);
    }

    public static FadeEffect Play(float delay, float fadeOut, Action atDark, float fadeIn)
    {
        GameObject go = new GameObject("FadeEffect");
        DontDestroyOnLoad(go);
        FadeEffect fade = go.AddComponent<FadeEffect>();
        fade.black = go.AddComponent<Image>();
        fade.black.color = Color.clear;
        fade.timer = -delay;
        fade.fadeOut = fadeOut;
        fade.fadeIn = fadeIn;
        fade.atDark = atDark;
        return fade;
    }

    void Update()
    {
        // The frame after the dark point the new scene is in, so a new change may start.
        if (changer == this && atDark == null)
        {
            changer = null;
        }
        timer += Time.unscaledDeltaTime;
        if (atDark != null && timer >= fadeOut)
        {
            Action action = atDark;
            atDark = null;
            timer = fadeOut;
            action();
        }
        black.color = new Color(0, 0, 0, timer < fadeOut ? Mathf.Clamp01(timer / fadeOut) : 1 - (timer - fadeOut) / fadeIn);
        if (atDark == null && timer >= fadeOut + fadeIn)
        {
            Destroy(gameObject);
        }
    }
}
