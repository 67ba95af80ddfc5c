using UnityEngine;
using GameDataEditor;

/// <summary>
/// Free mode / pro mode state: the PlayerPrefs key names, the star count and the free-mode unlock.
/// </summary>
public class ModeInfo
{
    public string IsFreeMode = "IsFreeMode";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    private static ModeInfo sington;

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            sington = new ModeInfo();
        }
        return sington;
    }

    /// <summary>
    /// The title screen starts outside free mode; choosing a mode sets it again.
    /// </summary>
    public void GameStartSet()
    {
        PlayerPrefs.SetInt(IsFreeMode, 0);
    }

    public bool IsInFreeMode()
    {
        return PlayerPrefs.GetInt(IsFreeMode, 0) == 1;
    }

    /// <summary>
    /// The stars earned over all levels.
    /// </summary>
    public int NowStarNumber()
    {
        int stars = 0;
        foreach (GDELevelData level in Main.Sington().GetDataList<GDELevelData>())
        {
            stars += level.nowStars;
        }
        return stars;
    }

    /// <summary>
    /// Free mode is open once bought or once the stars reach unlockStarsNumber.
    /// </summary>
    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 1 || NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber;
    }
}
