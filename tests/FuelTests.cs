using System;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
    static GDEUserDataData Data => Main.Sington().GetUserData();

    static string Clock(double offset)
    {
        return (DateTime.Now.DayOfYear * 24 * 60 * 60 + DateTime.Now.TimeOfDay.TotalSeconds + offset).ToString();
    }

    // Holds the level's on-screen pad, as the player's "press Dpad" does; "release Dpad" lets go.
    static void Pad(string command)
    {
        Program.Run(new[] { command, "Dpad" });
    }

    static void Drive(float seconds, float fuel = 100)
    {
        Load("ingame");
        EngineHost.Run(5);
        Data.gameOil = fuel;
        Pad("press");
        EngineHost.Run(seconds);
    }

    static OilAddCanvas EmptyTank()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Drive(0.5f, 0.1f);
        Pad("release");
        return Find<OilAddCanvas>();
    }

    /// <summary>Fuel drains while the pad is held in free mode only (none in story mode, none once let go); the gauge shows
    /// it and warns below 20 %.</summary>
    [Fact]
    public void FuelDrainsWhileDrivingInFreeMode()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Drive(3);
        Assert.InRange(Data.gameOil, 98.6f, 99.4f);
        Pad("release");
        float left = Data.gameOil;
        EngineHost.Run(2);
        Assert.Equal(left, Data.gameOil);
        OiShowlPanel gauge = Find<OiShowlPanel>();
        Assert.Equal("99%", gauge.pesentText.text);
        Assert.False(gauge.warming.enabled);
        Data.gameOil = 20.2f;
        Pad("press");
        EngineHost.Run(1);
        Assert.True(gauge.warming.enabled);
        PlayerPrefs.SetInt("IsFreeMode", 0);
        Drive(3);
        Assert.Equal(100, Data.gameOil);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>An empty tank stops the car and opens the refill panel; control comes back after 20 s.</summary>
    [Fact]
    public void EmptyTankStopsCarAndOpensPanel()
    {
        OilAddCanvas canvas = EmptyTank();
        Assert.NotNull(canvas);
        Assert.Equal(0, Data.gameOil);
        Assert.False(CarParkGameRule.single.userCar.canControl);
        Assert.True(canvas.garageButton.activeSelf);
        EngineHost.Run(20);
        Assert.True(CarParkGameRule.single.userCar.canControl);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>Fuel comes back outside the game, never inside it, one unit at the deadline and one per 6 s after it, up to the
    /// maximum; a deadline set before New Year counts too.</summary>
    [Fact]
    public void FuelRefillsOverTimeOutsideGame()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        Data.gameOil = 50;
        PlayerPrefs.SetString("lastRemainTime_Oil", Clock(-60));
        Load("ingame");
        EngineHost.Run(1);
        Assert.Equal(50, Data.gameOil);
        Restart();
        PlayerPrefs.SetString("lastRemainTime_Oil", Clock(-60));
        Load("Garage");
        EngineHost.Run(1);
        Assert.Equal(61, Data.gameOil);
        PlayerPrefs.SetString("lastRemainTime_Oil", Clock(-600));
        Restart();
        Load("Garage");
        EngineHost.Run(1);
        Assert.Equal(100, Data.gameOil);
        Data.gameOil = 50;
        PlayerPrefs.SetString("lastRemainTime_Oil", Clock(new DateTime(DateTime.Now.Year - 1, 12, 31).DayOfYear * 24 * 60 * 60 - 60));
        Restart();
        Load("Garage");
        EngineHost.Run(1);
        Assert.Equal(61, Data.gameOil);
    }

    /// <summary>Watching an ad on the empty-tank panel adds 50 units, gives control back and closes it.</summary>
    [Fact]
    public void WatchAdAddsFuel()
    {
        OilAddCanvas canvas = EmptyTank();
        canvas.WatchReward.OnClick();
        EngineHost.Step();
        Assert.Equal(50, Data.gameOil);
        Assert.True(CarParkGameRule.single.userCar.canControl);
        Assert.False(canvas);
    }

    /// <summary>Coins buy 50 units only when the player has the price; too few coins are refused.</summary>
    [Fact]
    public void CoinsBuyFuelOnlyWithEnoughCoins()
    {
        OilAddCanvas canvas = EmptyTank();
        Data.money = 100;
        canvas.CashBuy();
        EngineHost.Step();
        Assert.Equal(100, Data.money);
        Assert.Equal(0, Data.gameOil);
        Assert.True(canvas);
        Data.money = 1000;
        canvas.CashBuy();
        EngineHost.Step();
        Assert.Equal(800, Data.money);
        Assert.Equal(50, Data.gameOil);
        Assert.False(canvas);
    }

    /// <summary>J43, J44: on the Garage gauge's panel, fuel bought by ad or coins is added and the panel closes.</summary>
    [Fact]
    public void GaragePanelAddsFuelAndCloses()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Data.gameOil = 0;
        Load("Garage");
        Find<OiShowlPanel>().OnBuyOil();
        EngineHost.Step();
        Find<OilAddCanvas>().WatchReward.OnClick();
        EngineHost.Step();
        Find<OiShowlPanel>().OnBuyOil();
        EngineHost.Step();
        Find<OilAddCanvas>().CashBuy();
        EngineHost.Step();
        Assert.Equal(100, Data.gameOil);
        Assert.Null(Find<OilAddCanvas>());
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>Real money: nothing unpaid; paid fills the tank, stops draining, removes ads and shows the infinity gauge.</summary>
    [Fact]
    public void RealMoneyFillsTankForGood()
    {
        OilAddCanvas canvas = EmptyTank();
        canvas.OnRealMoneyBuy();
        Assert.Equal(0, Data.gameOil);
        Assert.Equal(0, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        ZallalinSDK.MarkPaid("OilKey_2.99");
        canvas.OnRealMoneyBuy();
        EngineHost.Step();
        Assert.Equal(100, Data.gameOil);
        Assert.Equal(1, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        Assert.True(OilAddCanvas.isForEverOil());
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        Assert.True(CarParkGameRule.single.userCar.canControl);
        Assert.False(canvas);
        Pad("press");
        EngineHost.Run(3);
        Assert.Equal(100, Data.gameOil);
        Assert.Equal("∞", Find<OiShowlPanel>().pesentText.text);
    }

    /// <summary>The 24-hour purchase ends at its deadline unless fuel was bought for good; while it runs fuel may be added in game.</summary>
    [Fact]
    public void DayPurchaseExpiresAtDeadline()
    {
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        PlayerPrefs.SetString("lastRemainTime_Oil", Clock(0));
        PlayerPrefs.SetInt("realMoneyBuy_Oil", 1);
        PlayerPrefs.SetString("futureTime_24Hour_Oil", Clock(100));
        Load("ingame");
        Data.gameOil = 10;
        OilAdder.GetSington().AddPlayerLife(5);
        EngineHost.Step();
        Assert.Equal(15, Data.gameOil);
        Assert.Equal(1, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        PlayerPrefs.SetString("futureTime_24Hour_Oil", Clock(-1));
        PlayerPrefs.SetInt("isForEverOil", 1);
        EngineHost.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        PlayerPrefs.SetInt("isForEverOil", 0);
        EngineHost.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("realMoneyBuy_Oil"));
        OilAdder.GetSington().AddPlayerLife(5);
        Assert.Equal(15, Data.gameOil);
    }

    static LifeSlider LivesBar()
    {
        Load("Garage");
        EngineHost.Run(1);
        return Find<LifeSlider>();
    }

    /// <summary>J47: the Garage lives bar: cells follow the saved lives (one lost a frame), a life comes back every 600 s, a paid
    /// refill fills up.</summary>
    [Fact]
    public void LivesBarFollowsLivesAndRefills()
    {
        Data.gamePP = 4;
        Load("Garage");
        Assert.Equal(4, Array.FindAll(Find<LifeSlider>().cells, c => c.enabled).Length);
        Restart();
        Data.gamePP = 3;
        LifeSlider slider = LivesBar();
        Assert.Equal(3, Array.FindAll(slider.cells, c => c.enabled).Length);
        Assert.Equal("09:59", slider.timeText.text);
        EngineHost.Run(600);
        Assert.Equal(4, Data.gamePP);
        Assert.Equal(4, Array.FindAll(slider.cells, c => c.enabled).Length);
        PlayerPrefs.SetInt("RealMoneyBuyPP", 1);
        slider = LivesBar();
        Assert.Equal(5, Data.gamePP);
        Assert.Equal(5, PlayerPrefs.GetInt("playerLife"));
        Assert.Equal("00:00", slider.timeText.text);
        Assert.DoesNotContain("Error", Log);
    }
}
