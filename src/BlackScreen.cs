using System;

/// <summary>
/// A black flash: the screen goes black, the callback runs under it, then the black clears over
/// duration (unscaled time).
/// </summary>
public static class BlackScreen
{
    public static void PlayBlack(Action callback, float duration = 0.5f)
    {
        FadeEffect.Play(0, 0, callback, duration);
    }
}
