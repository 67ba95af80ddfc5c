using UnityEngine;
using GameDataEditor;

/// <summary>
/// The pause and fail panels' "watch an ad to skip this level" button. Its
/// WatchADsGetRewardNoWait.OnReward is wired to SkipLevel.
/// </summary>
public class NextLevelIsUnlock : MonoBehaviour
{
    /// <summary>
    /// True when a next level exists and is still locked.
    /// </summary>
    public static bool CheckShow()
    {
        GDELevelData next = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        return !Main.IsNullOrEmpty(next) && !next.isunlcok;
    }

    /// <summary>
    /// Unlocks the next level and moves on to it.
    /// </summary>
    public void SkipLevel()
    {
        Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        CarParkGameRule.single.OnNextLevel();
    }
}
