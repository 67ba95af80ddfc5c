/*
 * Tests the first-purchase offer in the Garage scene from start to finish. Levels are completed
 * through the Rateme level handler, Garage is loaded and the engine is stepped, and then the top
 * bar's offer button and its item list are inspected. An entry pays out only after
 * ZallalinSDK.MarkPaid is called for its key, so each test marks an item paid before calling
 * OnPurchase. EngineHost.Run steps simulated seconds, which gives deferred UI such as the tip
 * panel time to open or close. The assertions after Restart expect the unlocks and coins to
 * persist.
 */
using System.Linq;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    /// <summary>
    /// Each call numbers its levels from level0, so Played(2) then Played(1) completes level0,
    /// level1 and then level0 again.
    /// </summary>
    static void Played(int levels)
    {
        for (int i = 0; i < levels; i++)
        {
            WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel("level" + i, () => { });
        }
    }

    /// <summary>
    /// Garage is reloaded on every call, so a later call shows the offer state for that visit. One
    /// simulated second runs before the top bar is searched for its FirstPurchaseButton child.
    /// </summary>
    static GameObject Offer()
    {
        Load("Garage");
        EngineHost.Run(1);
        return Find<TopBarW>().transform.Find("FirstPurchaseButton").gameObject;
    }

    /// <summary>J46, C21-C23: the offer shows from three played levels; each entry pays out only when billed, bought entries close,
    /// and the first purchase, made on a later Garage visit, hides the offer and brings the reward tip and the gift car once.</summary>
    [Fact]
    public void FirstPurchaseOffer()
    {
        Played(2);
        // Two played levels are too few, so the button stays inactive until a third level is
        // played.
        Assert.False(Offer().activeSelf);
        Played(1);
        GameObject button = Offer();
        Assert.True(button.activeSelf);
        TopBarW bar = Find<TopBarW>();
        bar.OnFirstPuechaseClick();
        var items = bar.firstPurchase.purchaseFill.itemButtons;
        // The entry order matters below: index 0 is the car, 1 is the map and 2 is the coin pack.
        Assert.Equal(new[] { "car7Unlock", "scene2Unlock", "pack1Unlock" }, items.Select(i => i.item.Key));
        Assert.Equal(new[] { "$4.99", "$1.99", "$0.99" }, items.Select(i => i.priceText.text));
        Assert.Equal("+5000 coins", items[2].addText.text);
        Assert.True(items.All(i => i.transform.Find("BuyButton").gameObject.activeSelf));
        // Without MarkPaid this call must pay nothing, so money stays at 1000. After marking, the
        // same call adds the pack's 5000, giving 6000.
        items[2].OnPurchase();
        Assert.Equal(1000, Ui.User.money);
        ZallalinSDK.MarkPaid("pack1Unlock");
        items[2].OnPurchase();
        Assert.Equal(6000, Ui.User.money);
        Assert.False(ZallalinSDK.Instance().isAdmobBannerOpen);
        // Two simulated seconds after the first purchase, the offer button is hidden, the tip is
        // showing and car7 has been given as a gift.
        EngineHost.Run(2);
        Assert.False(button.activeSelf);
        FirstPurchaseTipW tip = (FirstPurchaseTipW)WidgetManager.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel);
        Assert.True(tip.anim.gameObject.activeSelf);
        Assert.True(Ui.Data<GDECarData>("car7").isunlcok);
        Assert.False(Offer().activeSelf);
        bar = Find<TopBarW>();
        bar.OnFirstPuechaseClick();
        items = bar.firstPurchase.purchaseFill.itemButtons;
        ZallalinSDK.MarkPaid("scene2Unlock");
        items[1].OnPurchase();
        EngineHost.Run(2);
        // The second purchase brings no tip panel, so the tip appears only once.
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.FirstPuechaseTipPanel));
        bar.OnFirstPuechaseClick();
        // The gifted car closes its entry and the bought map is masked, but the coin pack keeps
        // its BuyButton even though it was bought.
        Assert.False(items[0].transform.Find("BuyButton").gameObject.activeSelf);
        Assert.True(items[1].transform.Find("mask").gameObject.activeSelf);
        Assert.True(items[2].transform.Find("BuyButton").gameObject.activeSelf);
        ZallalinSDK.MarkPaid("car7Unlock");
        items[0].OnPurchase();
        // The count stays at 2 (pack1 and scene2) because the car7 entry was already closed by the
        // gift.
        Assert.Equal(2, ZallalinSDK.Instance().TotalPurchaseCount());
        Restart();
        Assert.True(Ui.Data<GDECarData>("car7").isunlcok);
        Assert.True(Ui.Data<GDESceneData>("scene2").isunlcok);
        // After Restart money is still 6000, so the pack paid once and the car7 call added no
        // coins.
        Assert.Equal(6000, Ui.User.money);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J23, J46: a bought map 2 lists its own levels, the first one open, and plays them.</summary>
    [Fact]
    public void BoughtMapListsAndPlaysItsLevels()
    {
        Played(3);
        Offer();
        TopBarW bar = Find<TopBarW>();
        bar.OnFirstPuechaseClick();
        ZallalinSDK.MarkPaid("scene2Unlock");
        bar.firstPurchase.purchaseFill.itemButtons[1].OnPurchase();
        Garage.single.Play();
        // Scene index 1 is the map bought as scene2Unlock, and its first listed level is 31, not
        // 1.
        LevelAndScenePanelControl.instance.OnSelectScene(1);
        EngineHost.Run(0.5f);
        LevelIcon first = Find<LevelSelect>().levelButtons[0];
        Assert.Equal(31, first.level);
        first.OnClick();
        EngineHost.Run(3);
        // The loaded level is identified by the name of the instantiated clone that the game rule
        // holds.
        Assert.Equal("Level31(Clone)", CarParkGameRule.single.levelTrashcanCreator.name);
        Assert.DoesNotContain("Error", Log);
    }
}
