using System;
using UnityEngine;

/// <summary>
/// Daily-bonus day keeping.
/// </summary>
public static class DailyBonusControl
{
    /// <summary>
    /// True on the first call of each calendar day; the day is saved in PlayerPrefs "DailyBonusDay".
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("DailyBonusDay", "") == today)
        {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDay", today);
        return true;
    }
}
