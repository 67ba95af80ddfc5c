/*
 * Shows the user's money in a text field and polls the stored amount every checkTime seconds,
 * animating the text when the amount changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    public float checkTime = 0.5f;
    public Text text;
    private float nowTime;
    private int nowMoney;
    TextChangeAnimation textAnim;

    void Start() 
    {
        nowTime=Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        // On enable the text is set at once without animation, so the polled value starts equal to
        // the stored one.
        nowMoney = Main.Sington().GetUserData().money;
        text.text=string.Empty+nowMoney;
    }

    void FreashCoins()
    {
        if (Main.Sington().GetUserData().money!=nowMoney) 
        {
            nowMoney=Main.Sington().GetUserData().money;
            if (textAnim==null)
            {
                // The animation component is added on the first change and reused after that.
                textAnim=text.gameObject.AddComponent<TextChangeAnimation>();
            }
            textAnim.ChangeNum(nowMoney);
        }
    }

    public void OnShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }

    void Update() {
        // Polling uses real time, so it keeps running even when the time scale is zero.
        if (nowTime + checkTime < Time.realtimeSinceStartup)
        {
            nowTime = Time.realtimeSinceStartup;
            FreashCoins();
        }
    }
}
