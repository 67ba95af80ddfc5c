/*
 * Runs a garage screen where the player browses cars, buys or upgrades them, and picks paint,
 * wheels and a trashmaster body. Awake loads the car records from Main, spawns one display model
 * per car with its trashmaster, and selects the car whose key matches the user's saved car. Start
 * then wires scroller drag-ends, tab buttons and notification observers. The index nowCar is
 * shared state that almost every method reads through cars[nowCar]. Drag-ends, purchases and
 * upgrades change that index or its record and then call FreashPage, which redraws the sliders,
 * prices, lock panel and visible model. Paint, wheel and trashmaster each keep a shown value and a
 * temp value that only ever takes owned items, and CheckCarSurface falls back to the temp values
 * when a shown item is locked.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using eeGames.Widget;
using eeGames.Widget.Settings;
using System.Collections.Generic;
using System.Diagnostics;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using System;

public class Garage : ZallalinComponent
{
    /// <summary>
    /// Replaced in Awake by the data list from Main. Its positions line up with carShows because
    /// the same loop fills both.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();

    /// <summary>
    /// Entry i holds the display model for cars[i]. FreashPage leaves only the entry at nowCar
    /// active.
    /// </summary>
    public List<GameObject> carShows = new List<GameObject>();
    public List<GDETrashmasterData> trashmasterDatas = new List<GDETrashmasterData>();

    public List<GameObject> trashmasters = new List<GameObject>();
    public bool useDailyBouns = false;
    /// <summary>
    /// Index into both cars and carShows. It stays 0 when no car key matches the saved user car.
    /// </summary>
    public int nowCar = 0;
    /// <summary>
    /// Set in Awake to the most recently woken instance. Nothing in this class clears it.
    /// </summary>
    public static Garage single = null;

    public Transform busSpace;
    public Transform ccamera;

    public Text carNeedMoney;


    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Slider handlLevel;
    public Slider handlMaxLevel;
    public Slider speedLevel2;
    public Slider speedMaxLevel2;
    public Slider handlLevel2;
    public Slider handlMaxLevel2;

    public Image imageFill;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;
    /// <summary>
    /// Records whether the CarLock tween is currently shown, so FreashPage calls show or hide only
    /// when the lock state actually changes.
    /// </summary>
    private bool isnowPageLock = false;

    public EnhancedScroller buyCarScroller;

    public EnhancedScroller paintScroller;
    public EnhancedScroller wheelScroller;
    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;
    public BuyCarControl CarControl;
    public PaintItemControl   paintItemControl;
    public WheelItemControl   wheelControl;
    public TrashmasterItemControl trashmasterControl;

    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton; //unlock a car through offer
    public Text CarNeedRealMoneyText;

    public void Awake() 
    {
        single = this;
        cars = Main.Sington().GetDataList<GDECarData>();
        for (int i = 0; i < cars.Count; i++)
        {
            // Each record's surface is corrected before its models are spawned, so no car starts
            // with a locked paint, wheel or body paint selected.
            CheckCarSurface(cars[i]);

            GameObject go = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
            go.transform.SetParent(busSpace, false);
            carShows.Add(go);
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }

            // The trashmaster prefab is loaded by its key from the same folder and parented to a
            // point found on the car model. Its local transform is reset so it sits exactly at
            // that point.
            GameObject obj = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[i].current_master.Key));
            obj.transform.parent = TrashmasterBehaviourControl.GetTargetPosition(go.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

        // These controls are initialised only after cars and nowCar are filled in.
        paintItemControl.Init();
        wheelControl.Init();
        CarControl.Init();
    }

    private void Start()
    {
        // Opens the buy-car tab after 0.45 s. That call also runs FreashPage for the selected car.
        DOVirtual.DelayedCall(.45f, () =>
        {
            BuyCarClick();
        });

        // Each observed name matches a private method here that takes a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeTrashmaster");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);

        // The daily bonus window opens only when the flag is set and this is the first entry of
        // the day, checked 2 s after start.
        if (useDailyBouns)
        {
            DOVirtual.DelayedCall(2f, () =>
            {
                if (DailyBonusControl.TodayIsFirstEnterGame())
                {
                    FindObjectOfType<TopBarW>().OnDailyClick();
                }
            });
        }

        //Check if the first purchase is shown, then show the first purchase Tutorial!
        if (FirstPurchaseSingleton.instance != null && PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            // Invoke calls the method by name, so renaming ShowGarageTip1 would silently stop the
            // tip.
            Invoke("ShowGarageTip1", 1f);
        }
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // The tip spawns only when no widget is on the stack. The PlayerPrefs counter rises only
        // when it is shown, so Start keeps scheduling the tip on later visits until it has
        // appeared once.
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            GameObject o = (GameObject)Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);
        }
    }

    /// <summary>
    /// The scroller reports the centred cell index, which becomes the selected car; the page and
    /// the paint, wheel and body lists are then rebuilt for that car.
    /// </summary>
    public void BuyCarDragEnd(int index)
    {
        nowCar = index;
        Debug.Log("BuyCarDragEnd :" + index.ToString() + " data Key " + cars[index].Key + " --> centerDestNumber " + buyCarScroller.centerDestNumber);

        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
        trashmasterControl.FreshView(true);
    }

    public void PaintDragEnd(int index)
    {
        GDEItemData data = cars[nowCar].paint_list[index];
        paintItemControl.DragEndClick(data);
    }

    public void WheelDragEnd(int index)
    {
        GDEItemData data = cars[nowCar].wheel_list[index];
        wheelControl.DragEndClick(data);
    }

    public void TrashmasterDragEnd(int index)
    {
        GDETrashmasterData data = cars[nowCar].trashmaster_list[index];
        // Only the centred cell and its two neighbours are checked, clamped to the active cells.
        // For example, centre 0 with 5 active cells scans cells 0 to 1.
        int minNumber = Mathf.Max(0, trashmasterControl.scroller.centerDestNumber - 1);
        int maxNumber = Mathf.Min(trashmasterControl.scroller.centerDestNumber + 1, trashmasterControl.scroller.activeCellViews.Count - 1);
        for (int i = minNumber; i <= maxNumber; i++)
        {
            TrashmasterItemView view = (trashmasterControl.scroller.activeCellViews[i] as TrashmasterItemView);
            if (view._data.Key == data.Key)
            {
                view.OnClick();
                Debug.Log(" view Index :" + i.ToString());
            }
        }
    }

    /// <summary>
    /// Position of the last owned paint in the car's paint list. PaintClick uses it to reselect
    /// that paint.
    /// </summary>
    public int GetNowPaintNumber()
    {
        return Main.GetListIndex<GDEItemData>(GetNowCar().paint_list, GetNowCar().temppaint);
    }

    public int GetNowWheelNumber()
    {
        return Main.GetListIndex<GDEItemData>(GetNowCar().wheel_list, GetNowCar().tempwheel);
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, 
            GetNowCar().unLockItem.purchaseId);
    }

    /// <summary>
    /// Purchase callback. For a locked car the purchase unlocks it. For an owned car it sets the
    /// level straight to the cap of 5.
    /// </summary>
    public override void BuySucceeded()
    {
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            cars[nowCar].nowLevel = 5;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }

        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
    }

    public void Play()
    {
        // The free-mode flag is read under a key supplied by ModeInfo. A value of 1 loads the game
        // scene directly, skipping the surface check and the save of the chosen car.
        if (PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode, 0) == 1)
        {
            Loading.LoadScene("ingame", "Loading");
        }
        else
        {
            this.CheckCarSurface();

            Main.Sington().GetUserData().nowcar = GetNowCar().Key;

            LevelAndScenePanelControl.instance.Show();
        }
    }

    public void CheckCarSurface()
    {
        CheckCarSurface(cars[nowCar]);
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    static void CheckCarSurface(GDECarData targetCarData)
    {
        // If any of the shown paint, wheel or trashmaster paint is locked, all three revert
        // together: the car paint and wheel go back to the last owned ones, and the body paint is
        // derived from that car paint.
        if (
            !targetCarData.nowpaint.isunlcok || 
            !targetCarData.nowwheel.isunlcok || 
            !targetCarData.current_master.nowpaint.isunlcok)
        {
            targetCarData.nowpaint = targetCarData.temppaint;
            targetCarData.nowwheel = targetCarData.tempwheel;
            targetCarData.current_master.nowpaint = GetTrashmasterPaint(targetCarData, targetCarData.nowpaint);
        }
    }

    private void ChangeColor(NotificationCenter.Notification note)
    {
        CarItemsView target = (CarItemsView)note.sender;

        paintItemControl.ToggleCheckedFlag(target);

        // temppaint only takes owned paints, so a locked paint can be previewed and later reverted
        // by CheckCarSurface.
        if (target._data.isunlcok)
        {
            GetNowCar().temppaint = target._data;
        }

        if (GetNowCar().nowpaint != target._data)
        {
            MasterAudio.PlaySound("Paint");

            GetNowCar().nowpaint = target._data;

            // The body surface follows the car paint by list position. Its temp value is updated
            // only when that surface is owned.
            GDEItemData bodysurface = GetTrashmasterPaint(cars[nowCar], cars[nowCar].nowpaint);

            if (bodysurface.isunlcok)
            {
                cars[nowCar].current_master.temppaint = bodysurface;
            }
            cars[nowCar].current_master.nowpaint = bodysurface;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    static GDEItemData GetTrashmasterPaint(GDECarData carData, GDEItemData carPaint)
    {
        // Relies on the trashmaster's paint list being parallel to the car's paint list. For
        // example, car paint at index 2 selects trashmaster paint at index 2.
        return carData.current_master.paint_list[Main.GetListIndex(carData.paint_list, carPaint)];
    }

    private void ChangeWheel(NotificationCenter.Notification note)
    {
        Debug.Log("change wheel");
        CarItemsView target = (CarItemsView)note.sender;

        wheelControl.ToggleCheckedFlag(target);
        // Same pattern as paint: the temp wheel only takes owned wheels, while the shown wheel
        // follows any selection.
        if (target._data.isunlcok)
        {
            GetNowCar().tempwheel = target._data;
        }

        if (GetNowCar().nowwheel != target._data)
        {
            MasterAudio.PlaySound("WheelUpdate");

            GetNowCar().nowwheel = target._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    /// <summary>
    /// As with paint and wheels: temp_master keeps the last owned trashmaster, current_master shows the
    /// chosen one.
    /// </summary>
    private void ChangeTrashmaster(NotificationCenter.Notification note)
    {
        TrashmasterItemView target = (TrashmasterItemView)note.sender;
        if (target._data.isunlcok)
        {
            GetNowCar().temp_master = target._data;
        }

        if (GetNowCar().current_master != target._data)
        {
            GetNowCar().current_master = target._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }

    private void ChangeCar(NotificationCenter.Notification note)
    {
        BuyCarItemView target = (BuyCarItemView)note.sender;
        CarControl.ToggleCheckedFlag(target);
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public GDECarData GetCarData(string dataKey)
    {
        // Linear search by key. Returns null when no car has that key.
        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i].Key == dataKey)
            {
                return cars[i];
            }
        }
        return null;
    }

    public List<GDEItemData> GetWheelList()
    {
        return GetNowCar().wheel_list;
    }

    public List<GDEItemData> GetPainList()
    {
        return GetNowCar().paint_list;
    }

    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    public void FreashPage()
    {
        // Recentres the car list on the selected car before the views redraw.
        CarControl.DragEndClick(GetNowCar());
        CarControl.FreshView(false);
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);
        
        //Switch Cars
        for (int i = 0; i < carShows.Count; i++)
        {
            bool carShouldBeOn = (i == nowCar);

            // Active state is only changed when it differs from the wanted state.
            if (carShows[i].activeSelf != carShouldBeOn)
            {
                carShows[i].gameObject.SetActive(carShouldBeOn);
            }
        }

        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // Gift cars show only the claim button. Any other locked car shows both the coin and
            // real-money buttons.
            if (cars[nowCar].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString())
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
            }
            else
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
            }

            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }

            // Posted on every redraw of a locked car, not only when the lock first appears.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }

        upDateNeedMoney.text = "" + cars[nowCar].upDateMoney;

        // Level 5 is the cap. The upgrade button hides at or above it.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }


        // Speed is base plus level times addspeed, and handling also grows by addspeed. For
        // example, speed 40, addspeed 4 and level 2 give 48 against a max of 60, so the sliders
        // read 48/70 ≈ 0.69 and 60/70 ≈ 0.86. Handling is scaled by 60 instead of 70.
        float speedNumber = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].addspeed;
        float speedMax = cars[nowCar].speed + 5f * cars[nowCar].addspeed;

        float handleLevel = cars[nowCar].handle + cars[nowCar].nowLevel * cars[nowCar].addspeed;
        float handleMax = cars[nowCar].handle + 5f * cars[nowCar].addspeed;

        speedLevel.value = speedNumber / 70f;
        speedMaxLevel.value = speedMax / 70f;
        handlLevel.value = handleLevel / 60f;
        handlMaxLevel.value = handleMax / 60f;

        speedLevel2.value = speedNumber / 70f;
        speedMaxLevel2.value = speedMax / 70f;
        handlLevel2.value = handleLevel / 60f;
        handlMaxLevel2.value = handleMax / 60f;

        // Upgrade progress as a fraction of the five levels. For example, level 3 gives 0.6.
        imageFill.fillAmount = cars[nowCar].nowLevel / 5f;

        carNeedMoney.text = "" + cars[nowCar].unLockItem.coin;
        CarNeedRealMoneyText.text = "$" + GetNowCar().unLockItem.usd;

        // The OnlyMoney tween shows only for cars whose unlock type is Dollar.
        if (cars[nowCar].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Dollar.ToString())
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }
    }

    public void OnFullUpdate()
    {
        ZallalinSDK.Instance().WatchRewardAd(this);
    }

    /// <summary>
    /// Reward-ad callback. Adds one level without any coin payment.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    public void OnClickUpdate()
    {
        UpgradeYes();
    }

    void UpgradeYes()
    {
        // Coins are checked before they are paid. On failure only an info window appears and the
        // level stays the same.
        if (Main.CheckEnoughtMoney(cars[nowCar].upDateMoney))
        {
            Main.PayMoeny(cars[nowCar].upDateMoney, true);
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl
                .AddInfo(
                    gameObject, 
                    "Not enough coins!", 
                    string.Empty, 
                    true, 
                    string.Empty, 
                    string.Empty);
        }
    }

    public void BuyCar()
    {
        BuyCarYes();
    }

    void BuyCarYes()
    {
        // Same check-then-pay flow as upgrading, using the car's unlock coin price.
        if (Main.CheckEnoughtMoney(cars[nowCar].unLockItem.coin))
        {
            Main.PayMoeny(cars[nowCar].unLockItem.coin, true);
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(
                gameObject, 
                "Not enough coins!", 
                string.Empty, 
                true, 
                string.Empty, 
                string.Empty);
        }
    }

    void GoShop()
    {
        //push up shopPanel
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
    }

    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        // The index is taken from the last owned paint, so reopening the tab selects that paint
        // rather than a locked preview.
        int paintIndex = GetNowPaintNumber();

        paintItemControl.JumpTo(GetNowCar().temppaint);

        PaintDragEnd(paintIndex);
    }

    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        int wheelIndex = GetNowWheelNumber();

        wheelControl.JumpTo(GetNowCar().tempwheel);

        // Mirrors PaintClick for wheels, reselecting the last owned wheel.
        WheelDragEnd(wheelIndex);
    }

    public void OnNoAdAvilable()
    {
        InfoWindowsCtrl.AddNoAdInfo(gameObject, "Please check your internet connection", string.Empty, true, string.Empty, string.Empty);
    }

    public void UpgradeClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);

        // Closes any open ad-unlock info when leaving the item tabs.
        WatchAdToUnlockItem.CloseInfo();
    }

    public void BuyCarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);

        // Scrolls the car list to the selected car before redrawing the page.
        CarControl.JumpTo(GetNowCar());

        FreashPage();
        WatchAdToUnlockItem.CloseInfo();

    }

   public void firstPurchaseReward()
   {
       // Unlocks every car whose unlock type is Gift.
       for(int i = 0; i < cars.Count; i++)
       {
           if(cars[i].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString())
           {
               cars[i].isunlcok = true;
           }
       }

       // The page is redrawn only when the selected car is a gift car, since only then does its
       // lock state change.
       if(GetNowCar().unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString())
       {
           FreashPage();
       }
   }
}
