using UnityEngine;

/// <summary>
/// The game's only time-scale control: 0 pauses, 1 runs.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
