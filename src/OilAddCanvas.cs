/*
 * A refuel dialog that offers three ways to add fuel: a rewarded ad, in-game cash or a store
 * purchase. CheckBuyState masks the options that can't be used, based on the 24-hour paid flag, a
 * full tank and the user's cash. It runs again whenever a CheckBuyState notification arrives. Each
 * frame, FreshTime shows OilAdder's time to full and the 24-hour countdown. Each way of adding
 * fuel goes through OilAdder, gives control back to the player's car when a game rule exists, and
 * closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class OilAddCanvas : ZallalinComponent
{
    public RewardWatchAdButton WatchReward;
    public GameObject watchADsMask;
	public GameObject cashMask;
	public GameObject buyButtonMask;
	public GameObject buyButton;
    public GameObject waitBuyButton;
    public Text remainTime_24Hour;
	public Text remainTime_OneLife;
    public Text watchAdAwardPesentText;
	public float watchAdAwardPesent=50;
    public float cashAdAwardPesent = 60;
	public GameObject garageButton;
	public int oilPayMoney=0;
	public Text realMoneyText;
	public string oilPrice = "$1.99";
	public string oilKey = "OilKey_2.99";
    private static string forEverOilPlayerPrefsKey = "isForEverOil";


    void Start()
    {
        if (WatchReward != null)
        {
            // Connects the reward button to this dialog's handlers for a finished ad and for
            // starting the video.
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }
        CheckBuyState();
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        StartFreshData();
    }


    public void StartFreshData()
    {
        watchAdAwardPesentText.text=watchAdAwardPesent+"%";
		realMoneyText.text=oilPrice.ToString();
    }

    public void CheckBuyState()
    {
        // The order matters. An active paid flag masks the ad and cash options but leaves the buy
        // button unmasked. A full tank masks every option. Only in the remaining case does the
        // cash mask depend on having oilPayMoney.
        if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil)==1)
        {
            waitBuyButton.SetActive(true);
            cashMask.SetActive(true);
			watchADsMask.SetActive(true);
			buyButtonMask.SetActive(false);
        }
		else if (OilAdder.GetSington().OilIsFull())
		{
            waitBuyButton.SetActive(false);
			watchADsMask.SetActive(true);
			cashMask.SetActive(true);	
			buyButtonMask.SetActive(true);
		}
		else 
		{
            waitBuyButton.SetActive(false);
			if (Main.CheckEnoughtMoney(oilPayMoney))
			{
				cashMask.SetActive(false);		
			}
			else 
			{
				cashMask.SetActive(true);	
			}
			watchADsMask.SetActive(false);
			buyButtonMask.SetActive(false);
		}
        if (Application.loadedLevelName=="ingame")
        {
            garageButton.SetActive(true);	
        }
        else 
        {
            garageButton.SetActive(false);	
        }
    }

    public void Update()
    {
        FreshTime();
    }


    public void FreshTime()
    {
        if (!OilAdder.GetSington().OilIsFull())
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else 
        {
            // A full tank shows 00:00 instead of the leftover estimate.
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0);
        }
        OilAdder.GetSington().SetTime(remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
    }
    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, oilKey);
    }
    /// <summary>
    /// It is static so the fuel gauge and OilAdder can check the permanent purchase without an
    /// instance of this dialog.
    /// </summary>
    public static bool isForEverOil()
    {
        return PlayerPrefs.GetInt(forEverOilPlayerPrefsKey, 0) == 1 ? true : false;
    }
    public override void BuySucceeded()
    {
        MasterAudio.PlaySound("Buy");
        // Sets the permanent flag and the 24-hour paid flag. The deadline is one day from now, in
        // the seconds-into-year scale that OilAdder compares against.
        PlayerPrefs.SetInt(forEverOilPlayerPrefsKey, 1);
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + 24 * 60 * 60).ToString());
        // Passing MaxOil fills the tank, because WatchADsdPlayerLife caps the level at the
        // maximum.
        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        if (CarParkGameRule.single)
            CarParkGameRule.single.userCar.canControl = true;
        OnClose();
        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogEvent("Pay money to add oil", "Add oil", Application.loadedLevelName, 0);
        }
    }
	private void SuccessWatchADs()
	{
        MasterAudio.PlaySound("Buy");
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
        if (CarParkGameRule.single)
            CarParkGameRule.single.userCar.canControl = true;
        OnClose();
        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogEvent("Watch Ad to add oil", "Add oil", Application.loadedLevelName, 0);
        }
	}
    public void CashBuy()
    {
        if (Main.CheckEnoughtMoney(oilPayMoney))
        {
            // A cash purchase pays first, then gives the same watchAdAwardPesent amount as an ad.
            Main.PayMoeny(oilPayMoney, true);
            OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
            if (CarParkGameRule.single)
                CarParkGameRule.single.userCar.canControl = true;
            OnClose();
        }
    }
    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }
    public void OnClose()
    {
        // Re-arms OilAdder so the next empty tank can post OnBuyOil again, which reopens this
        // dialog through the fuel gauge.
        OilAdder.GetSington().postOnBuyOil = true;
		Destroy(gameObject);
    }
    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");       
    }
}
