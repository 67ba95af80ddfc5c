using UnityEngine;

/// <summary>
/// Life ("PP") keeper, the twin of OilAdder: UserData.gamePP up to maxPP, shown through
/// PlayerPrefs "playerLife"; one life comes back every oneLifeWaitTime seconds of real time.
/// </summary>
public class PPAdder : MonoBehaviour
{
    public float oneLifeWaitTime = 600;
    public float nowLifeWaitTime;
    private static PPAdder sington;

    public static PPAdder GetSington()
    {
        // Created on first use and kept across scene loads.
        if (sington == null)
        {
            GameObject obj = new GameObject("PPAdderSington");
            DontDestroyOnLoad(obj);
            sington = obj.AddComponent<PPAdder>();
            sington.nowLifeWaitTime = sington.oneLifeWaitTime;
        }
        return sington;
    }

    void Update()
    {
        if (Main.Sington().GetUserData().gamePP < Main.Sington().GetUserData().maxPP)
        {
            nowLifeWaitTime -= Time.unscaledDeltaTime;
            if (nowLifeWaitTime <= 0)
            {
                AddPlayerLife(1);
                nowLifeWaitTime = oneLifeWaitTime;
            }
        }
    }

    /// <summary>
    /// Clamps at maxPP.
    /// </summary>
    public void AddPlayerLife(int i)
    {
        var userData = Main.Sington().GetUserData();
        userData.gamePP = Mathf.Min(userData.gamePP + i, userData.maxPP);
        PlayerPrefs.SetInt("playerLife", userData.gamePP);
    }
}
