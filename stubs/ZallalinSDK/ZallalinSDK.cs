// Stand-in for the Zallalin ads and billing SDK: no ad content, purchases unpaid unless a test marks them paid, on/off state kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

public class ZallalinSDK
{
    public enum InterstitialAdsType
    {
        InterstitialHeyzapAds,
        InterstitialHouseAd
    }

    const string CountKey = "ZallalinSDK_PurchaseCount";
    const string InterstitialKey = "ZallalinSDK_InterstitialClosed";
    const string BannerKey = "ZallalinSDK_BannerClosed";
    static ZallalinSDK instance;
    static readonly List<string> paid = new List<string>();

    public static ZallalinSDK Instance()
    {
        return instance ??= new ZallalinSDK();
    }

    // Test-only: the next BillItem for this product by this player (save folder) succeeds (one mark pays one purchase). The game and player never call it.
    public static void MarkPaid(string productId)
    {
        paid.Add(EngineHost.PrefsFolder + productId);
    }

    public bool isAdmobInterstitialOpen
    {
        get { return PlayerPrefs.GetInt(InterstitialKey) == 0; }
    }

    public bool isAdmobBannerOpen
    {
        get { return PlayerPrefs.GetInt(BannerKey) == 0; }
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt(InterstitialKey, 1);
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        PlayerPrefs.SetInt(BannerKey, 1);
    }

    public void BillItem(ZallalinComponent target, string productId)
    {
        if (!paid.Remove(EngineHost.PrefsFolder + productId))
        {
            return;
        }
        PlayerPrefs.SetInt(CountKey, TotalPurchaseCount() + 1);
        target.BuySucceeded();
        Unibiller.RaisePurchaseComplete(new PurchaseEvent());
    }

    public int TotalPurchaseCount()
    {
        return PlayerPrefs.GetInt(CountKey);
    }

    public bool IsRewardAdReady()
    {
        return true;
    }

    // The ad "plays" at once: the target hears it completed before this returns.
    public void WatchRewardAd(ZallalinComponent target)
    {
        target.OnRewardAdCompleted();
    }
}
