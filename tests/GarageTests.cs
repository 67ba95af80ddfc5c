using System.Linq;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static Garage Open()
    {
        Load("Garage");
        EngineHost.Run(1);
        return Garage.single;
    }

    static Garage Show(int car)
    {
        Garage g = Open();
        g.BuyCarDragEnd(car);
        EngineHost.Run(0.5f);
        return g;
    }

    static T Cell<T>(EnhancedUI.EnhancedScroller.EnhancedScroller s, string key) where T : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
        => Enumerable.Range(0, s.activeCellViews.Count).Select(i => (T)s.activeCellViews[i]).First(c => ((dynamic)c)._data.Key == key);

    /// <summary>J09: the coins counter follows the money; the shop hides the coin, remove-ads and settings buttons until closed.</summary>
    [Fact]
    public void CoinsCounterAndShopWindow()
    {
        Open();
        Coins coins = Find<Coins>();
        Assert.Equal("1000", coins.text.text);
        Main.EarnMoney(250);
        EngineHost.Run(2);
        Assert.Equal("1250", coins.text.text);
        GameObject button = coins.transform.Find("Button").gameObject;
        GameObject removeAd = Find<RemoveAdButton>().gameObject;
        GameObject setting = TestWindow.test.settingobj.gameObject;
        coins.OnShop();
        Assert.True(Find<Shop>().isActivate);
        Assert.False(button.activeSelf || removeAd.activeSelf || setting.activeSelf);
        TestWindow.test.OpenGarage();
        Assert.True(button.activeSelf && removeAd.activeSelf && setting.activeSelf);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J10, C15: remove-ads opens the shop panel while ads are on, and is greyed and inert once they are off.</summary>
    [Fact]
    public void RemoveAdsButton()
    {
        Open();
        Find<RemoveAdButton>().OnPointerUp(null);
        Assert.NotNull(WidgetManager.Instance.GetWidget(WidgetName.ShopPanle));
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        Open();
        RemoveAdButton ad = Find<RemoveAdButton>();
        Assert.Equal(0.5f, ad.GetComponent<UnityEngine.UI.Image>().color.r);
        ad.OnPointerUp(null);
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
    }

    /// <summary>J11: the daily-bonus window toggles with its mask.</summary>
    [Fact]
    public void DailyBonusWindow()
    {
        Open();
        TestWindow.test.OpenDaily();
        Assert.True(GameWindowInterface.GetWindow(GameWindow.DailyBonus).isActivate);
        Assert.True(TestWindow.test.Mask.activeSelf);
        TestWindow.test.OpenDaily();
        Assert.False(GameWindowInterface.GetWindow(GameWindow.DailyBonus).isActivate);
        Assert.False(TestWindow.test.Mask.activeSelf);
    }

    /// <summary>J12: tapping a car shows its model, lock, prices and bars.</summary>
    [Fact]
    public void BrowseCars()
    {
        Garage g = Open();
        Assert.False(Ui.Tween("CarLock").activeSelf);
        Cell<BuyCarItemView>(g.buyCarScroller, "car3").OnClick_Jump();
        EngineHost.Run(0.5f);
        Assert.Equal(2, g.nowCar);
        Assert.True(g.carShows[2].activeSelf);
        Assert.False(g.carShows[0].activeSelf);
        Assert.True(Ui.Tween("CarLock").activeSelf);
        Assert.True(g.cashBuyCarButton.gameObject.activeSelf);
        Assert.False(g.claimCarButton.gameObject.activeSelf);
        Assert.False(Ui.Tween("OnlyMoney").activeSelf);
        Assert.Equal("3000", g.carNeedMoney.text);
        Assert.Equal("$1.99", g.CarNeedRealMoneyText.text);
        Assert.Equal("600", g.upDateNeedMoney.text);
        Assert.Equal(44 / 70f, g.speedLevel.value, 4);
        Assert.Equal(60 / 70f, g.speedMaxLevel.value, 4);
        Assert.Equal(32 / 60f, g.handlLevel.value, 4);
        Assert.Equal(0.2f, g.imageFill.fillAmount, 4);
        g.BuyCarDragEnd(0);
        EngineHost.Run(0.5f);
        Assert.False(Ui.Tween("CarLock").activeSelf);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J13, C6: a car is bought with enough coins and kept; too few coins cost nothing.</summary>
    [Fact]
    public void BuyCarWithCoins()
    {
        Garage g = Show(2);
        g.BuyCar();
        Assert.Equal(1000, Ui.User.money);
        Assert.False(g.GetNowCar().isunlcok);
        Assert.Equal("Not enough coins!", Ui.Info);
        g.BuyCarDragEnd(1);
        g.BuyCar();
        EngineHost.Run(0.5f);
        Assert.Equal(0, Ui.User.money);
        Assert.False(Ui.Tween("CarLock").activeSelf);
        Restart();
        Assert.True(Ui.Data<GDECarData>("car2").isunlcok);
        Assert.Equal(0, Ui.User.money);
    }

    /// <summary>J14, C7, C10: a dollar car opens only when billing pays; paying for an owned car upgrades it fully.</summary>
    [Fact]
    public void BuyCarWithRealMoney()
    {
        Garage g = Show(3);
        Assert.True(Ui.Tween("OnlyMoney").activeSelf);
        g.OnRealMoneyBuy();
        Assert.False(g.GetNowCar().isunlcok);
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        ZallalinSDK.MarkPaid("car4Unlock");
        g.OnRealMoneyBuy();
        Assert.True(g.GetNowCar().isunlcok);
        Assert.Equal(1, g.GetNowCar().nowLevel);
        Assert.Equal(1000, Ui.User.money);
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        ZallalinSDK.MarkPaid("car4Unlock");
        g.OnRealMoneyBuy();
        EngineHost.Run(0.5f);
        Assert.Equal(5, Ui.Data<GDECarData>("car4").nowLevel);
        Assert.False(Ui.Tween("UpgradeButton").activeSelf);
    }

    /// <summary>The player's call taps what a player can: no engine, paid-only or after-check method, no hidden or covered
    /// button (the new player's first-purchase button, a closed unlock prompt, a masked fuel option); the page arrows the
    /// game wires itself turn the level window's pages.</summary>
    [Fact]
    public void PlayerCallsOnlyWhatCanBeTapped()
    {
        Garage g = Open();
        string Refused(string command) => Assert.Throws<System.Exception>(() => Program.Run(command.Split(' '))).Message;
        Assert.StartsWith("no method", Refused("call Garage Invoke firstPurchaseReward 0"));
        Assert.StartsWith("no method", Refused("call FirstPurchaseSingleton GetFirstPurchaseReward"));
        Assert.StartsWith("no method", Refused("call UITween SetHide"));
        Assert.StartsWith("no method", Refused("call BuyCarItemView#4 BuyYes"));
        Program.Run(new[] { "call", "Garage", "BuyCarDragEnd", "3" });
        Assert.Equal("the button CashBuyCar is covered by OnlyMoney", Refused("call Garage BuyCar"));
        Assert.Equal("the button Play is covered by CarLock", Refused("call Garage Play"));
        Assert.Equal("the button ClaimCar is hidden", Refused("call Garage OnGiftCarClaim"));
        Assert.False(g.GetNowCar().isunlcok);
        Assert.Equal("the button FirstPurchaseButton is hidden", Refused("call TopBarW OnFirstPuechaseClick"));
        Program.Run("call Garage BuyCarDragEnd 0".Split(' '));
        g.PaintClick();
        Cell<CarItemsView>(g.paintScroller, "car1_Paint2").OnClick();
        Program.Run("call NewUnlockItem BuyItem".Split(' '));
        Assert.Equal(800, Ui.User.money);
        Assert.Equal("the button BuyButton is hidden", Refused("call NewUnlockItem BuyItem"));
        Assert.Equal("the button WatchButton is hidden", Refused("call RewardWatchAdButton OnClick"));
        Find<OiShowlPanel>().OnBuyOil();
        Assert.Equal("the button CashBuy is covered by cashMask", Refused("call OilAddCanvas CashBuy"));
        Assert.Equal(800, Ui.User.money);
        Program.Run("call OilAddCanvas OnClose".Split(' '));
        Program.Run("call Garage Play".Split(' '));
        EngineHost.Run(0.5f);
        Assert.Equal("the button leftButton is hidden", Refused("call PageNumber LeftButtonClicked"));
        Program.Run("call PageNumber RightButtonClicked".Split(' '));
        Assert.Equal(1, Find<LevelSelect>().pageSelect.nowPage);
    }

    /// <summary>J15, C9: a gift car offers only its claim button, which opens the first-purchase panel.</summary>
    [Fact]
    public void GiftCarUnlockedByFirstPurchase()
    {
        Garage g = Show(6);
        Assert.True(g.claimCarButton.gameObject.activeSelf);
        Assert.False(g.cashBuyCarButton.gameObject.activeSelf || g.realMoneyBuyCarButton.gameObject.activeSelf);
        g.OnGiftCarClaim();
        FirstPurchaseControl panel = Find<TopBarW>().firstPurchase;
        Assert.True(panel.gameObject.activeSelf);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J16, C11: an upgrade costs its price in coins, is refused without them, and its button hides at level 5.</summary>
    [Fact]
    public void UpgradeWithCoins()
    {
        Garage g = Open();
        g.OnClickUpdate();
        Assert.Equal(800, Ui.User.money);
        Assert.Equal(2, g.GetNowCar().nowLevel);
        Assert.Equal(0.4f, g.imageFill.fillAmount, 4);
        Ui.User.money = 199;
        g.OnClickUpdate();
        Assert.Equal(199, Ui.User.money);
        Assert.Equal(2, Ui.Data<GDECarData>("car1").nowLevel);
        Assert.Equal("Not enough coins!", Ui.Info);
        Ui.User.money = 600;
        g.OnClickUpdate();
        g.OnClickUpdate();
        Assert.True(Ui.Tween("UpgradeButton").activeSelf);
        g.OnClickUpdate();
        EngineHost.Run(0.5f);
        Assert.Equal(0, Ui.User.money);
        Assert.Equal(5, Ui.Data<GDECarData>("car1").nowLevel);
        Assert.False(Ui.Tween("UpgradeButton").activeSelf);
    }

    /// <summary>J17: a watched ad upgrades for free; without ads the player is told to check the connection.</summary>
    [Fact]
    public void UpgradeByWatchingAnAd()
    {
        Garage g = Open();
        g.OnFullUpdate();
        Assert.Equal(2, Ui.Data<GDECarData>("car1").nowLevel);
        Assert.Equal(1000, Ui.User.money);
        g.OnNoAdAvilable();
        Assert.Equal("Please check your internet connection", Ui.Info);
    }

    /// <summary>J18, C12, C13, C8: a locked paint is previewed but put back at Play; bought with coins it stays.</summary>
    [Fact]
    public void PaintPreviewAndBuyWithCoins()
    {
        Garage g = Open();
        g.PaintClick();
        CarItemsView red = Cell<CarItemsView>(g.paintScroller, "car1_Paint2");
        red.OnClick();
        WatchAdToUnlockItem prompt = Find<WatchAdToUnlockItem>();
        Assert.Equal("200", prompt.unlockItem.MoneyText.text);
        Assert.Equal("car1_Paint2", g.GetNowCar().nowpaint.Key);
        Assert.Equal("car1_Paint1", g.GetNowCar().temppaint.Key);
        g.Play();
        Assert.Equal("car1_Paint1", Ui.Data<GDECarData>("car1").nowpaint.Key);
        red.OnClick();
        Ui.User.money = 199;
        prompt.unlockItem.BuyItem();
        Assert.False(red._data.isunlcok);
        Assert.Equal("Not enough coins!", Ui.Info);
        Ui.User.money = 1000;
        red.OnClick();
        prompt.unlockItem.BuyItem();
        Assert.Equal(800, Ui.User.money);
        Assert.False(red.lockObj.activeSelf);
        g.Play();
        Restart();
        Assert.True(Ui.Data<GDEItemData>("car1_Paint2").isunlcok);
        Assert.Equal("car1_Paint2", Ui.Data<GDECarData>("car1").nowpaint.Key);
        Assert.Equal("trashmaster1_Paint2", Ui.Data<GDETrashmasterData>("trashmaster1").nowpaint.Key);
    }

    /// <summary>J19: a wheel unlocked by a watched ad is free, fitted and kept at Play.</summary>
    [Fact]
    public void WheelUnlockedByAd()
    {
        Garage g = Open();
        g.WheelClick();
        Cell<CarItemsView>(g.wheelScroller, "car1_Wheel3").OnClick();
        Find<WatchAdToUnlockItem>().unlockItem.watchbutton.OnClick();
        Assert.Equal(1000, Ui.User.money);
        g.Play();
        Restart();
        Assert.True(Ui.Data<GDEItemData>("car1_Wheel3").isunlcok);
        Assert.Equal("car1_Wheel3", Ui.Data<GDECarData>("car1").nowwheel.Key);
        Assert.Equal("car1_Wheel3", Ui.Data<GDECarData>("car1").tempwheel.Key);
    }

    /// <summary>J20: tapping a truck body fits it and keeps it as the owned body.</summary>
    [Fact]
    public void ChooseTruckBody()
    {
        GDECarData car = Ui.Data<GDECarData>("car1");
        car.current_master = car.temp_master = Ui.Data<GDETrashmasterData>("trashmaster2");
        Garage g = Open();
        Cell<TrashmasterItemView>(Find<TrashmasterItemControl>().scroller, "trashmaster1").OnClick();
        Assert.Equal("trashmaster1", g.GetNowCar().current_master.Key);
        Restart();
        Assert.Equal("trashmaster1", Ui.Data<GDECarData>("car1").current_master.Key);
        Assert.Equal("trashmaster1", Ui.Data<GDECarData>("car1").temp_master.Key);
    }

    /// <summary>J20: the body list follows the car on show; the body chosen for car 2 is the one its level spawns.</summary>
    [Fact]
    public void BodyListFollowsCarIntoLevel()
    {
        Garage g = Show(1);
        g.BuyCar();
        g.TrashmasterDragEnd(0);
        EnhancedUI.EnhancedScroller.EnhancedScroller bodies = g.trashmasterControl.scroller;
        ((TrashmasterItemView)bodies.activeCellViews[bodies.centerNumber]).OnClick();
        g.Play();
        Load("ingame");
        Assert.Equal("trashmaster2(Clone)", Find<TrashmasterBehaviourControl>().name);
    }

    /// <summary>J21: Play saves the chosen car and opens the level panel; in free mode it goes straight to play.</summary>
    [Fact]
    public void PlaySavesCarAndOpensLevels()
    {
        Garage g = Show(1);
        g.BuyCar();
        g.Play();
        EngineHost.Run(0.5f);
        Assert.Equal("car2", Ui.User.nowcar);
        Assert.True(Find<LevelSelect>().isActivate);
        PlayerPrefs.SetInt("IsFreeMode", 1);
        g.BuyCarDragEnd(0);
        g.Play();
        EngineHost.Run(3);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal("car2", Ui.User.nowcar);
    }

    static LevelSelect Levels()
    {
        Open().Play();
        EngineHost.Run(0.5f);
        return Find<LevelSelect>();
    }

    /// <summary>J22, C3: a locked level does nothing; an unlocked one is saved as the level and played.</summary>
    [Fact]
    public void PickLevel()
    {
        Ui.Data<GDELevelData>("level3").isunlcok = true;
        Ui.Data<GDELevelData>("level3").nowStars = 2;
        LevelSelect w = Levels();
        Assert.Equal(30, w.levelButtons.Count);
        Assert.Equal(2, w.levelButtons[2].starCount);
        w.levelButtons[1].OnClick();
        EngineHost.Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, Ui.User.nowlevel);
        w.levelButtons[2].OnClick();
        EngineHost.Run(3);
        Assert.Equal("ingame", Application.loadedLevelName);
        Restart();
        Assert.Equal(3, Ui.User.nowlevel);
    }

    /// <summary>J23: a map picked before the level window is open opens it; a locked map cannot be chosen; an unlocked one
    /// becomes the scene of the level list.</summary>
    [Fact]
    public void ChooseMap()
    {
        Open();
        LevelAndScenePanelControl maps = LevelAndScenePanelControl.instance;
        maps.OnSelectScene(0);
        EngineHost.Run(0.5f);
        Assert.True(Find<LevelSelect>().isActivate);
        Assert.False(maps.sceneLocks[0].activeSelf);
        Assert.True(maps.sceneLocks[1].activeSelf);
        maps.OnSelectScene(1);
        Assert.Equal("scene1", Ui.User.nowscene);
        Ui.Data<GDESceneData>("scene2").isunlcok = true;
        maps.OnSelectScene(1);
        EngineHost.Run(0.5f);
        Assert.Equal("scene2", Ui.User.nowscene);
        Assert.False(maps.sceneLocks[1].activeSelf);
        maps.OnSelectScene(0);
        EngineHost.Run(0.5f);
        Assert.Equal("scene1", Ui.User.nowscene);
        Assert.Equal(30, Find<LevelSelect>().levelButtons.Count);
    }

    /// <summary>J24, C4: the last page of levels opens for its coin price; too few coins or cancel leave it locked.</summary>
    [Fact]
    public void UnlockExtraLevelPage()
    {
        Ui.Data<GDELevelData>("level25").isunlcok = true;
        LevelSelect w = Levels();
        LevelIconAdditionLock page = w.additionLockList[0];
        Assert.True(page.lockImage.activeSelf);
        Assert.True(w.levelButtons[24].islock);
        w.ShowAdditionLevelUnlockConfirm(page);
        Assert.Equal("500", w.confirmDialogPriceText.text);
        w.HideAdditionLevelUnlockConfirm();
        Assert.False(w.additionUnlockConfirmRoot.activeSelf);
        Ui.User.money = 499;
        w.ShowAdditionLevelUnlockConfirm(page);
        w.OnAdditionLevelUnlock();
        Assert.Equal(499, Ui.User.money);
        Assert.True(page.lockImage.activeSelf);
        Assert.Equal("Not enough coins!", Ui.Info);
        Ui.User.money = 1000;
        w.ShowAdditionLevelUnlockConfirm(page);
        w.OnAdditionLevelUnlock();
        Assert.Equal(500, Ui.User.money);
        Assert.False(w.additionUnlockConfirmRoot.activeSelf);
        Assert.False(w.levelButtons[24].islock);
        Assert.True(w.levelButtons[25].islock);
        Restart();
        w = Levels();
        Assert.False(w.additionLockList[0].lockImage.activeSelf);
        Assert.False(w.levelButtons[24].islock);
    }

    /// <summary>J25: with the offer shown, the garage points at it once; the pointer opens the first-purchase panel.</summary>
    [Fact]
    public void GarageTipPointsAtOffer()
    {
        for (int i = 0; i < 3; i++)
        {
            WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel("level" + i, () => { });
        }
        Open();
        EngineHost.Run(1.5f);
        GarageTip tip = Find<GarageTip>();
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
        tip.OnClick();
        EngineHost.Step();
        Assert.Null(Find<GarageTip>());
        Assert.True(Find<TopBarW>().firstPurchase.gameObject.activeSelf);
        Open();
        EngineHost.Run(1.5f);
        Assert.Null(Find<GarageTip>());
    }
}
