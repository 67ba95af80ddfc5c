/*
 * Keeps the fuel level in user data and refills it in real time, one unit every oilAddTime /
 * MaxOil seconds, while outside the ingame scene and below the maximum. Deadlines are stored in
 * PlayerPrefs as seconds counted from the start of the year, so refill progress survives restarts.
 * A coroutine drains fuel every 0.1 s while decreaseOil is set. When the tank runs empty it shows
 * an interstitial ad at most once per instance and posts OnBuyOil, freezing the player's car. A
 * 24-hour paid flag allows adding fuel in game and stops draining until it expires.
 */
using UnityEngine;
using System.Collections;
using ExtensityMethodLibrary;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class OilAdder : ZallalinComponent
{
    public bool waitToAddOne = true;
    public float remainAddoilTime;
    private double lastLifeTime;
    private float oneLifeWaitTime;
    private float decreaseTime;
    public float RemainTime_24Hour;
    public string lastRemainTime_Oil = "lastRemainTime_Oil";
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
    private double futureTime_24Hour;
    private static OilAdder sington;
    private float WaitTime_24Hour =  24*60*60;
    public bool decreaseOil;
    public bool postOnBuyOil=true;
    public bool showADsFlag = true;
    float waitTimeToCheckDecreaseOil = 0.1f;
    public float DecreaseOilPerSecond = 20f;
    /// <summary>
    /// Created on first use on a new GameObject kept across scene loads, so the refill timer keeps
    /// running between scenes.
    /// </summary>
    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject obj = new GameObject();
            obj.name = "OilAdderSington";
            DontDestroyOnLoad(obj);
            sington = obj.AddComponent<OilAdder>();

        }
        return sington;
    }
    public GameDataEditor.GDEUserDataData userData
    {
        get
        { return Main.Sington().GetUserData(); }
    }

    void Start()
    {
        // These are seconds per fuel unit and fuel used per 0.1 s tick. For example, oilAddTime
        // 600 and MaxOil 100 give 6 s per unit, and oilUseEmptyTime 50 gives 100 / 50 × 0.1 = 0.2
        // per tick.
        oneLifeWaitTime = Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil;
        decreaseTime = Main.Sington().GetUserData().MaxOil / Main.Sington().GetUserData().oilUseEmptyTime * waitTimeToCheckDecreaseOil;
        // On the first run this seeds the refill deadline and the 24-hour deadline and clears the
        // paid flag, so the parse below has a value to read.
        if (PlayerPrefs.GetInt("fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            PlayerPrefs.SetString(lastRemainTime_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
            PlayerPrefs.SetString(futureTime_24Hour_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString());
            PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
        }
         
        lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
        StartCoroutine(DecreaseOil());
        showADsFlag = true;
    }

    void Update()
    {

        if (CanUpdateOil())
        {
            float remainTime = (float)(lastLifeTime - (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds));
            // A deadline set before New Year counts from the start of the year before.
            if (remainTime > oneLifeWaitTime)
            {
                remainTime -= new DateTime(DateTime.Now.Year - 1, 12, 31).DayOfYear * 24 * 60 * 60;
            }

            // Several units are due when more than one interval has passed, one at the deadline
            // and one per interval after it; e.g. -20 s with 6 s units adds 4, the next due in 4 s.
            if (remainTime < -oneLifeWaitTime)
            {
                int i = (int)Mathf.Abs(remainTime / oneLifeWaitTime) + 1;
                AddPlayerLife(i);
                // C# % keeps the sign of the dividend, so the negative remainder shortens the next
                // interval instead of lengthening it.
                PlayerPrefs.SetString(lastRemainTime_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime + remainTime % oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
            else
            {
                if (remainTime<=0)
                {
                    AddPlayerLife(1);
                    PlayerPrefs.SetString(lastRemainTime_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
                    lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
                }
                // Estimated seconds until full: the time left on the current unit plus the unit
                // interval for each missing unit after it.
                remainAddoilTime = (Mathf.CeilToInt(userData.MaxOil - userData.gameOil) - 1) * oneLifeWaitTime + remainTime;
            }
        }
        else
        { 
            // While refilling is paused, in game or at full, the timer shows the full-refill
            // estimate and the deadline keeps moving forward. Because of this, the paused time
            // never pays out units later.
            remainAddoilTime =(userData.MaxOil - userData.gameOil) * oneLifeWaitTime;
            float remainTime = (float)(lastLifeTime - (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds));
            if (remainTime <= 0)
            {
                PlayerPrefs.SetString(lastRemainTime_Oil, (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
        }



        // The paid flag expires when the stored 24-hour deadline passes. A permanent purchase
        // skips this check, so the flag stays set.
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1)
        {
            if (OilAddCanvas.isForEverOil())
                return;

            float remainTime = (float)(double.Parse(PlayerPrefs.GetString(futureTime_24Hour_Oil)) - (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds));
            RemainTime_24Hour = remainTime;
            if (remainTime <= 0)
            {
                PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
            }
        }

        
    }
    public float OilPesent()
    {
        float pesent;
        // With MaxOil 100 the stored value already is the percentage. Otherwise it is scaled; for
        // example, 30 of 60 gives 50.
        if (Main.Sington().GetUserData().MaxOil == 100)
        {
            pesent = Main.Sington().GetUserData().gameOil;
        }
        else 
        {
            pesent = 100 * (Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil);
        }
        return pesent;
    }
    public bool OilIsFull()
    {
        if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        return false;
        
    }
    /// <summary>
    /// Timed refills are blocked in the ingame scene unless the 24-hour paid flag is set.
    /// </summary>
    public bool CanAddOil()
    { 
		if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil)==1) 
		{
			return true;
		}

        if (Application.loadedLevelName=="ingame") 
        {
            return false;
        }
        return true;
    }
    public bool CanUpdateOil()
    {

        if (Application.loadedLevelName == "ingame")
        {
            return false;
        }
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Adds i fuel, capped at MaxOil; for example, 97 + 5 with a maximum of 100 gives 100. Nothing
    /// happens when the tank is full or CanAddOil refuses.
    /// </summary>
    public void AddPlayerLife(float i)
    {
        if (CanAddOil())
        {
            if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
            {
                if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
                {
                    Main.Sington().GetUserData().gameOil += i;
                }
                else
                {
                    Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same cap as AddPlayerLife but skips the scene and paid-flag check, so rewards still
    /// work in game.
    /// </summary>
    public void WatchADsdPlayerLife(float i)
    {
 if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }
        }
    }
    /// <summary>
    /// Drains only while no paid flag is set. A tick that finds the level at or below zero sets it
    /// to 0 and, once per re-arm of postOnBuyOil, shows the ad and schedules the empty-tank notice.
    /// </summary>
    public void DecreasePLayerLife(float i)
    {
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 0)
        {
            if (Main.Sington().GetUserData().gameOil > 0)
            {
                Main.Sington().GetUserData().gameOil -= i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = 0;
                if (postOnBuyOil)
                {
                    postOnBuyOil = false;
                    if (showADsFlag)
                    {
                        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds); 
                        showADsFlag = false;
                    }
                    Invoke("DelayPost", 0.1f);
                }

            }
        }
    }
    /// <summary>
    /// Posts OnBuyOil so the gauge opens the refuel dialog, then stops fuel use and halts the car.
    /// Speed, velocity and spin are zeroed, and control is removed for 20 s of unscaled time or
    /// until a refuel gives it back.
    /// </summary>
    public void DelayPost()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");

        decreaseOil = false;
        CarParkGameRule.single.userCar.canControl = false;
        DOVirtual.DelayedCall(20, () =>
        {
            CarParkGameRule.single.userCar.canControl = true;
        }, true);
        CarParkGameRule.single.userCar.speed = 0;
        Rigidbody userCarBody = CarParkGameRule.single.userCar.GetComponent<Rigidbody>();
        userCarBody.velocity = Vector3.zero;
        userCarBody.angularVelocity = Vector3.zero;
    }
    /// <summary>
    /// Starts a new coroutine for each tick instead of looping. The 0.1 s wait is in scaled time.
    /// </summary>
    IEnumerator DecreaseOil()
    {
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);
        if (decreaseOil)
        {
            DecreasePLayerLife(decreaseTime);
        }
        StartCoroutine(DecreaseOil());
    }
    /// <summary>
    /// Uses the same formatting as LifeSlider.SetTime; for example, 59.9 s shows 00:59.
    /// </summary>
    public void SetTime(Text text, float time)
    {
        if (time < 3600)
        {
            int min = (int)(time / 60);
            int remainMin = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + remainMin.ToString("00");

        }
        else
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(time);

            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                                    t.Hours,
                                    t.Minutes,
                                    t.Seconds);
        }

    }

}
