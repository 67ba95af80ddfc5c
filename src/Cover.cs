/*
 * Drives the title screen. On Awake it resets mode state, then it shows the cover tween and sets
 * the free-mode lock images and star counts from ModeInfo and the user data. The pro-mode button
 * clears the free-mode flag and sends a first-time player straight to level 1, and everyone else
 * to the garage. The free-mode button enters the garage when the mode is unlocked and opens a
 * purchase panel when it is not. A completed purchase stores the unlock flag, refreshes the lock
 * images and turns off banner and interstitial ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : ZallalinComponent
{
    public Text[] DestStar;
    public Text[] NowStar;
    public Text freeModeFriceText;
    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";
    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;

    void Awake()
    {
        ModeInfo.GetSington().GameStartSet();
    }
    void Start ()
    {
        // The result is discarded; the call comes before FreshStarNumber, which reads user data
        // through the same accessor.
        Main.Sington();
        UITween.ShowTween("Cover");
        CheckFreeModeIsUnlock();
        FreshStarNumber();    
	}
    public void CheckFreeModeIsUnlock()
    {
        if (ModeInfo.GetSington().UnlockFreeMode()==false)
        {
            LockFreemodeImage.SetActive(true);
            nomalFreemodeImage.SetActive(false);
        }
        else
        {
            LockFreemodeImage.SetActive(false);
            nomalFreemodeImage.SetActive(true);
        }
    }
    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2f);
    }
    public void OnProMode()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode,0);
        // FristTime is set on the first pro-mode entry, so only that entry resets the current
        // level to 1 and skips the garage.
        if ( PlayerPrefs.GetInt("FristTime",0)==0)
        {
            PlayerPrefs.SetInt("FristTime",1);
            Main.Sington().GetUserData().nowlevel = 1;   
            Loading.LoadScene("ingame", "Loading");
        }
        else
        { 
            Loading.LoadScene("Garage", "Loading");
        }
    }

    public void OnFreeMode()
    {
        if (ModeInfo.GetSington().UnlockFreeMode()==true)
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode,1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
        }
        else
        {
            UITween.ShowTween("FreeModePanel");
        }
    }
    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }
    public void FreshStarNumber()
    {
        for (int i = 0; i < DestStar.Length; i++)
        {
            DestStar[i].text = "/"+Main.Sington().GetUserData().unlockStarsNumber;
        }
        for (int i = 0; i < NowStar.Length; i++)
        {
            NowStar[i].text = ModeInfo.GetSington().NowStarNumber().ToString();
        }
        freeModeFriceText.text=this.freeModePrice;
    }
    public void OnRealMoneyBuy()
    {
        Debug.Log("点击购买");
        ZallalinSDK.Instance().BillItem(this, freeModeKey);
    }
    /// <summary>
    /// The unlock flag is stored first, then the panel is hidden and CheckFreeModeIsUnlock runs
    /// again so the lock images match the new state.
    /// </summary>
    public override void BuySucceeded()
    {
        Debug.Log("购买成功");
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock,1);
        HideFreePanel();
        CheckFreeModeIsUnlock();
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
    }
}
