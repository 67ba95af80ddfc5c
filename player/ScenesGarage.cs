/*
 * Registers the Garage's carousel cells, show models and tip, and builds the Garage scene. The
 * four Scroller controls load their cell views through Resources.Load under 'Cells/' plus a name,
 * the same paths RegisterGarage stores. Cell sets each view's changeDataNofication name and one
 * Checked flag. Garage wires the Garage component's tabs, buy buttons and scrollers, then builds a
 * separate top bar with the first-purchase panel, life slider and coins, and finally the
 * stand-alone managers. Tweens are created before r.Find looks them up, and Kit runs after the
 * hand wiring.
 */
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

// The Garage scene, its carousel cells and the show models.
public static partial class GameScenes
{
    static void RegisterGarage()
    {
        // Cell returns its argument, so the BuyCar view gets its Gift child after Cell and Kit
        // have run.
        EngineHost.Prefabs["Cells/BuyCar"] = () => Prefab<BuyCarItemView>("BuyCarCell", v => Cell(v, "ChangeCar").giftImage = Go("Gift", v.transform));
        EngineHost.Prefabs["Cells/Paint"] = () => Prefab<CarItemsView>("PaintCell", v => Cell(v, "ChangeColor").type = GDEItemTypeDataKeys.Paint);
        EngineHost.Prefabs["Cells/Trashmaster"] = () => Prefab<TrashmasterItemView>("TrashmasterCell", v => Cell(v, "ChangeTrashmaster"));
        EngineHost.Prefabs["Cells/Wheel"] = () => Prefab<CarItemsView>("WheelCell", v => Cell(v, "ChangeWheel").type = GDEItemTypeDataKeys.Wheel);
        for (int i = 1; i <= 8; i++)
        {
            // car is a fresh local on each pass, so each lambda keeps its own name, car1 through
            // car8. The show models use Truck with game false and get no driving parts.
            string car = "car" + i;
            EngineHost.Prefabs["ShowBus/" + car] = () => Truck(car, false);
        }
        for (int i = 1; i <= 6; i++)
        {
            string master = "trashmaster" + i;
            // The trashmaster show models are empty named objects.
            EngineHost.Prefabs["ShowBus/" + master] = () => Go(master);
        }
        // The tip's targetButton is a Tab named Target under the tip.
        EngineHost.Prefabs["Garege_Tip1"] = () => Prefab<GarageTip>("Garege_Tip1", t => t.targetButton = Tab("Target", t.transform));
    }

    static T Cell<T>(T v, string notification) where T : Component
    {
        // dynamic lets one helper set the same field names on different view types. A type without
        // these fields fails when the call runs, not at compile time.
        dynamic d = v;
        d.changeDataNofication = notification;
        d.checkedFlag = new[] { Go("Checked", v.transform) };
        return Kit(v);
    }

    static T Scroller<T>(string name, Transform parent, Garage g, string cell) where T : MonoBehaviour
    {
        T c = Add<T>(name, parent);
        dynamic d = c;
        d.scroller = c.gameObject.AddComponent<EnhancedScroller>();
        // Resources.Load returns null for a path with nothing behind it, and GetComponent on that
        // null would throw. The cell name must therefore match a registered 'Cells/' key.
        d.cellViewPrefab = Resources.Load<GameObject>("Cells/" + cell).GetComponent<EnhancedScrollerCellView>();
        d.garage = g;
        return c;
    }

    static void Garage()
    {
        FirstPurchaseSingleton single = Add<FirstPurchaseSingleton>("FirstPurchaseSingleton");
        Garage g = Add<Garage>("Garage");
        // The singleton's firstShowAction is hooked to the Garage's firstPurchaseReward.
        EngineHost.Listen(single.firstShowAction, g, "firstPurchaseReward");
        Transform r = g.transform;
        g.busSpace = Go("BusSpace", r).transform;
        g.CarControl = Scroller<BuyCarControl>("BuyCarScroller", r, g, "BuyCar");
        g.paintItemControl = Scroller<PaintItemControl>("PaintScroller", r, g, "Paint");
        g.wheelControl = Scroller<WheelItemControl>("WheelScroller", r, g, "Wheel");
        g.trashmasterControl = Scroller<TrashmasterItemControl>("TrashmasterScroller", r, g, "Trashmaster");
        // These fields point at the same EnhancedScroller objects that Scroller added to each
        // control.
        g.buyCarScroller = g.CarControl.scroller;
        g.paintScroller = g.paintItemControl.scroller;
        g.wheelScroller = g.wheelControl.scroller;
        g.paintButton = Tab("PaintTab", r);
        g.wheelButton = Tab("WheelTab", r);
        g.upgredeButton = Tab("UpgradeTab", r);
        g.buyCarButton = Tab("BuyCarTab", r);
        // CarLock starts hidden and holds the cash, real-money and claim buttons.
        Transform carLock = Tween("CarLock", r, true).transform;
        g.cashBuyCarButton = Btn("CashBuyCar", carLock);
        g.realMoneyBuyCarButton = Btn("RealMoneyBuyCar", carLock);
        g.claimCarButton = Btn("ClaimCar", carLock);
        // These tweens must exist before the r.Find calls below. A missing name would make
        // .gameObject throw for OnlyMoney and would put the Upgrade buttons at the root.
        foreach (string t in new[] { "UpgradeButton", "OnlyMoney", "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner" })
        {
            Tween(t, r);
        }
        Wire(g.cashBuyCarButton, g, "BuyCar", r.Find("OnlyMoney").gameObject);
        Wire(g.realMoneyBuyCarButton, g, "OnRealMoneyBuy");
        Wire(g.claimCarButton, g, "OnGiftCarClaim");
        Wire(Btn("Upgrade", r.Find("UpgradeButton")), g, "OnClickUpdate");
        Wire(Btn("AdUpgrade", r.Find("UpgradeButton")), g, "OnFullUpdate");
        // Play is covered by the CarLock panel while that panel is shown.
        Wire(Btn("Play", r), g, "Play", carLock.gameObject);
        // Kit runs after all hand wiring, so the buttons, tabs and scrollers set above are kept.
        Kit(g);

        // The top bar is its own root object, not a child of Garage.
        Transform top = Go("TopBar").transform;
        TopBarW bar = top.gameObject.AddComponent<TopBarW>();
        FirstPurchaseControl fp = bar.firstPurchase = Add<FirstPurchaseControl>("FirstPurchasePanel", top);
        fp.selectType1 = fp.gameObject.AddComponent<SelectType1>();
        fp.purchaseFill = fp.gameObject.AddComponent<FirstPurchaseFill>();
        fp.purchaseFill.itemParent = Go("Items", fp.transform).transform;
        FirstPurchaseItem item = fp.purchaseFill.itemPrefab = Add<FirstPurchaseItem>("Item", fp.purchaseFill.itemParent);
        item.gameObject.AddComponent<Button>();
        // The item template sits under the Items parent. Its purchaseReward is hooked to the
        // panel's FistPurchase, with the item itself as the extra argument.
        EngineHost.Listen(item.purchaseReward, fp, "FistPurchase", item);
        Go("BuyButton", item.transform);
        Go("mask", item.transform);
        Kit(item);
        fp.leftButton = Btn("Left", fp.transform);
        fp.rightButton = Btn("Right", fp.transform);
        // The first-purchase panel starts inactive. The FirstPurchaseButton below is wired to the
        // top bar's OnFirstPuechaseClick.
        fp.gameObject.SetActive(false);
        Wire(Add<FirstPurchaseCheckButton>("FirstPurchaseButton", top).gameObject.AddComponent<Button>(), bar, "OnFirstPuechaseClick");
        LifeSlider lives = Add<LifeSlider>("LifeSlider", top);
        // Five life cells, Cell1 to Cell5, are set before Kit.
        lives.cells = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            lives.cells[i] = Add<Image>("Cell" + (i + 1), lives.transform);
        }
        Kit(lives);

        Coins coins = Kit(Add<Coins>("Coins"));
        // Written after Kit, which is what gives the Coins component its text field.
        coins.text.text = "0";
        Go("Button", coins.transform);
        TestWindow tw = Add<TestWindow>("TestWindow");
        tw.settingobj = Add<ClickChangeSprite>("SettingButton", tw.transform);
        tw.settingobj.gameObject.AddComponent<Button>();
        tw.settingobj.ActivateSprite = new Sprite { name = "SettingOn" };
        // The Image starts on the SettingOff sprite, which is the same object as NoActivateSprite.
        tw.settingobj.gameObject.AddComponent<Image>().sprite = tw.settingobj.NoActivateSprite = new Sprite { name = "SettingOff" };
        Kit(tw);
        Add<RemoveAdButton>("RemoveAdButton").gameObject.AddComponent<Image>();
        Kit(Add<EnterFreeModeManager>("EnterFreeModeManager"));
        Kit(Add<UnlockStarShow>("UnlockStarShow"));
        Kit(Add<FreeModHit>("FreeModHit"));
        Kit(Add<OiShowlPanel>("OilPanel")).warmingFloat = 20;
        Kit(Add<SoundSetting>("SoundSetting"));
        Add<BGMStayCtrl>("BGM");
        LevelAndScenePanelControl scenes = Add<LevelAndScenePanelControl>("LevelAndScenePanel");
        // Four scene locks, SceneLock1 to SceneLock4.
        scenes.sceneLocks = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            scenes.sceneLocks[i] = Go("SceneLock" + (i + 1), scenes.transform);
        }
    }
}
