/*
 * Builds every scene and loadable prefab in code. Register stores one builder per scene name in
 * EngineHost.Scenes, and the partial-class registrations store one factory per resource path in
 * EngineHost.Prefabs, so nothing is built until a builder or factory is called. Each builder
 * creates GameObjects with Go and Add, assigns the fields the game components read, and then calls
 * Kit, which fills only the serialized fields that are still null. The order inside a builder
 * therefore matters: anything wired before Kit is kept, and anything that needs a field Kit
 * creates must come after it. Tween, Label, Btn, Tab, Wire and AdButton are the shared building
 * blocks.
 */
using System;
using System.Reflection;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

// The scenes and prefabs a Unity build would ship, built by hand: the scene table and the prefab table of EngineHost.
public static partial class GameScenes
{
    /// <summary>
    /// Only delegates are stored here, and each scene builder runs when it is looked up. The keys
    /// are the exact names looked up, so 'ingame' stays lower-case even though its builder is named
    /// Ingame.
    /// </summary>
    public static void Register()
    {
        EngineHost.Scenes["Cover"] = Cover;
        EngineHost.Scenes["Loading"] = Loading;
        EngineHost.Scenes["Help"] = Help;
        EngineHost.Scenes["LevelSelect"] = LevelSelectScene;
        EngineHost.Scenes["Garage"] = Garage;
        EngineHost.Scenes["ingame"] = Ingame;
        RegisterWindows();
        RegisterGarage();
        RegisterIngame();
    }

    // ---- helpers ----

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Unity's bool conversion on Object gives false for null, so a missing parent leaves the
        // object at the root.
        if (parent)
        {
            go.transform.SetParent(parent, false);
        }
        // Callers pass active false for objects that must start hidden, such as the loading tips,
        // trash types and free-mode cash points.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates one new object named name that carries a single T, and returns the component; the
    /// other helpers build on this.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    // Null serialized fields get what a loaded scene gives them: "" for strings, empty arrays and lists, and a child of
    // their own for GameObject and engine components (Text, Image, Button...). Game components are wired by hand.
    static T Kit<T>(T c) where T : Component
    {
        // GetFields on the runtime type returns its public and non-public instance fields,
        // including public and protected ones inherited from base classes. Private fields declared
        // only in a base class are not in this list.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type t = f.FieldType;
            // && binds tighter than ||, so a field is skipped when it already holds a value, when
            // it is non-public without [SerializeField], or when it is readonly. Value-type fields
            // box to non-null and are always skipped. Anything a builder assigned before calling
            // Kit is kept.
            if (f.GetValue(c) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly)
            {
                continue;
            }
            if (t == typeof(string))
            {
                f.SetValue(c, "");
            }
            else if (t.IsArray)
            {
                // Sets a zero-length array of the field's element type, so code that loops over it
                // sees no items instead of null.
                f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            {
                // Activator builds the closed list type, for example a new List<GameObject> for a
                // GameObject list field.
                f.SetValue(c, Activator.CreateInstance(t));
            }
            else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)
            {
                // The child is named after the field and parented to the component, so a field
                // called title gets a child object called title.
                GameObject go = Go(f.Name, c.transform);
                // The cast to object gives both branches of the conditional a common type.
                f.SetValue(c, t == typeof(GameObject) ? go : (object)go.AddComponent(t));
            }
        }
        // Returning c lets callers chain an assignment after Kit, as in Kit(x).field = value.
        return c;
    }

    /// <summary>
    /// Creates a UITween on a new object and sets its tweenName to the object's name. When hidden
    /// is true it also adds StartHidden, so the panel turns itself off on its first Start.
    /// </summary>
    static UITween Tween(string name, Transform parent, bool hidden = false)
    {
        UITween t = Add<UITween>(name, parent);
        t.tweenName = name;
        if (hidden)
        {
            t.gameObject.AddComponent<StartHidden>();
        }
        return t;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The Image gives the Button a graphic on the same object.
    /// </summary>
    static Button Btn(string name, Transform parent)
    {
        Button b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    // The button's onClick as set in the scene; cover: the panel that lies over the button while it is shown.
    static void Wire(Button b, Component target, string method, GameObject cover = null)
    {
        EngineHost.Listen(b.onClick, target, method);
        if (cover)
        {
            // The cover is only recorded on a CoveredBy component next to the button; nothing here
            // changes the cover's own state.
            b.gameObject.AddComponent<CoveredBy>().panel = cover;
        }
    }

    // A rewarded-ad button: its Button taps RewardWatchAdButton.OnClick; cover as in Wire.
    static RewardWatchAdButton AdButton(string name, Transform parent, GameObject cover = null)
    {
        Button b = Btn(name, parent);
        RewardWatchAdButton ad = b.gameObject.AddComponent<RewardWatchAdButton>();
        Wire(b, ad, "OnClick", cover);
        return ad;
    }

    /// <summary>
    /// Builds a ThreeStateButton whose _button is a Button on the same object and whose choosed
    /// field is a child object named choosed.
    /// </summary>
    static ThreeStateButton Tab(string name, Transform parent)
    {
        ThreeStateButton t = Add<ThreeStateButton>(name, parent);
        t._button = t.gameObject.AddComponent<Button>();
        t.choosed = Go("choosed", t.transform);
        return t;
    }

    // The sound and music toggles under the hidden "Setting" panel that SoundSetting.OnSetting shows and hides.
    static void Settings(Transform parent)
    {
        SoundSetting s = Add<SoundSetting>("SoundSetting", parent);
        // The panel is a hidden tween, so both toggles start inactive along with it.
        Transform panel = Tween("Setting", parent, true).transform;
        s.sound = Add<Toggle>("sound", panel);
        s.music = Add<Toggle>("music", panel);
    }

    /// <summary>
    /// Builds a fresh root object on each call, and build runs on the component before the object
    /// is returned. Each call of a registered factory therefore produces a new instance.
    /// </summary>
    static GameObject Prefab<T>(string name, Action<T> build = null) where T : Component
    {
        T c = Add<T>(name);
        if (build != null)
        {
            build(c);
        }
        return c.gameObject;
    }

    // ---- Cover, Loading, Help, LevelSelect ----

    static void Cover()
    {
        Cover c = Add<Cover>("Cover");
        Transform r = c.transform;
        Tween("Cover", r);
        // Both star arrays are set, one label each, before Kit runs, so Kit keeps them instead of
        // putting empty arrays there.
        c.DestStar = new[] { Label("DestStar", r) };
        c.NowStar = new[] { Label("NowStar", r) };
        Transform panel = Tween("FreeModePanel", r, true).transform;
        // The price label sits under FreeModePanel, which starts hidden.
        c.freeModeFriceText = Label("Price", panel);
        Kit(c);
        Add<BGMStayCtrl>("BGM", r).MusicName = "Cover";
        Settings(r);
        // These two components are only Kit-filled and get no hand wiring.
        Kit(Add<FreeModHit>("FreeModHit", r));
        Kit(Add<UnlockStarShow>("UnlockStarShow", r));
    }

    static void Loading()
    {
        Loading l = Add<Loading>("Loading");
        // The tips, keepTime and the car's start and end positions (x -400 and x 400) are set
        // before Kit, so Kit leaves them as they are.
        l.tips = new[] { Go("Tip1", l.transform, false), Go("Tip2", l.transform, false) };
        l.keepTime = 3;
        l.carStartPosition = new Vector3(-400, 0, 0);
        l.carEndPosition = new Vector3(400, 0, 0);
        Kit(l);
        Kit(Add<LoadAD>("LoadAD", l.transform));
        // Kit returns the component, so the loading back-reference is set on the new
        // LoadingAnimate after Kit has run.
        Kit(Add<LoadingAnimate>("LoadingAnimate", l.transform)).loading = l;
        // The three tip strings go to a ChangeText on the TipText label.
        Label("TipText", l.transform).gameObject.AddComponent<ChangeText>().strs = new[] { "Stop by a bin to collect its trash.", "Empty a full truck at the dump.", "Stars unlock the free mode." };
        TipCtrl tips = Add<TipCtrl>("TipCtrl", l.transform);
        // These tweens reuse the names Tip1 and Tip2, but they sit under TipCtrl, apart from the
        // inactive tip objects made above, and they start hidden.
        Tween("Tip1", tips.transform, true);
        Tween("Tip2", tips.transform, true);
    }

    static void Help()
    {
        HelpUI h = Add<HelpUI>("HelpUI");
        Tween("Help", h.transform);
    }

    /// <summary>
    /// The scene creates only one object, a HelpUI named Back, whose OnBack is handed to OpenWindow
    /// for the LevelSelect window.
    /// </summary>
    static void LevelSelectScene()
    {
        // Leaving the level window returns to the title.
        GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, Add<HelpUI>("Back").OnBack);
    }

    // Windows and dialogs loaded from Resources.
    static void RegisterWindows()
    {
        // Keys are resource paths. The Shop window is Kit-filled first and its windowType is set
        // afterwards; Kit skips that field in either order.
        EngineHost.Prefabs["Window/ShopWindow"] = () => Prefab<Shop>("ShopWindow", s => Kit(s).windowType = GameWindow.Shop);
        EngineHost.Prefabs["Window/DailyBonusWindow"] = () => Prefab<GameWindowInterface>("DailyBonusWindow", w => w.windowType = GameWindow.DailyBonus);
        EngineHost.Prefabs["Window/SettingWindow"] = () => Prefab<GameWindowInterface>("SettingWindow", w =>
        {
            w.windowType = GameWindow.Setting;
            // The settings window gets a SoundSetting on its own object, and its toggles are
            // whatever Kit gives the null fields.
            Kit(w.gameObject.AddComponent<SoundSetting>());
        });
        EngineHost.Prefabs["Window/HelpWindow"] = () => Prefab<GameWindowInterface>("HelpWindow", w => w.windowType = GameWindow.Help);
        EngineHost.Prefabs["Window/LevelWindow"] = () => Prefab<LevelSelect>("LevelWindow", LevelWindow);
        EngineHost.Prefabs["ExitGame"] = () => Prefab<ExitGame>("ExitGame");
        // Only infoText is wired, as a child label.
        EngineHost.Prefabs["InfoWindowsCtrl"] = () => Prefab<InfoWindowsCtrl>("InfoWindowsCtrl", w => w.infoText = Label("infoText", w.transform));
        EngineHost.Prefabs["WatchAdToUnlockItem"] = () => Prefab<WatchAdToUnlockItem>("WatchAdToUnlockItem", w =>
        {
            w.infoText = Label("infoText", w.transform);
            // The unlock item shares the window's object. Its price label, buy button and ad
            // button sit under the ItemUnlock tween, and BuyButton is wired to BuyItem.
            NewUnlockItem u = w.unlockItem = w.gameObject.AddComponent<NewUnlockItem>();
            Transform prompt = Tween("ItemUnlock", w.transform).transform;
            u.MoneyText = Label("MoneyText", prompt);
            Wire(Btn("BuyButton", prompt), u, "BuyItem");
            u.watchbutton = AdButton("WatchButton", prompt);
            Tween("RealBuy", w.transform);
        });
        // Keys and names such as ShopPanle and FirstPuechaseTipPanel are lookup keys and are used
        // exactly as spelled.
        EngineHost.Prefabs["Widget/ShopPanle"] = () => Prefab<eeGames.Widget.Widget>("ShopPanle");
        EngineHost.Prefabs["Widget/FirstPuechaseTipPanel"] = () => Prefab<FirstPurchaseTipW>("FirstPuechaseTipPanel", w =>
        {
            w.widgetName = eeGames.Widget.WidgetName.FirstPuechaseTipPanel;
            // anim is a child tween named FirstPurchaseTip.
            w.anim = Tween("FirstPurchaseTip", w.transform);
        });
    }

    static void LevelWindow(LevelSelect w)
    {
        Transform r = w.transform;
        w.windowType = GameWindow.LevelSelect;
        // The window tween sits on the window object itself, so Tween is not used here, because
        // Tween always creates a child.
        w.WindowAnim = w.gameObject.AddComponent<UITween>();
        w.WindowAnim.tweenName = "LevelWindow";
        // One SelectType1 serves as both pageSelect and Page, and the LevelListMaker is added to
        // that same object.
        w.pageSelect = w.Page = Add<SelectType1>("Pages", r);
        w.maker = w.pageSelect.gameObject.AddComponent<LevelListMaker>();
        // pageDistance is read from pageSelect when the window is built.
        w.maker.pageDistance = w.pageSelect.pageDistance;
        // The icon is made without a parent: it is a standalone template handed to the maker as
        // iconPrefab.
        LevelIcon icon = Add<LevelIcon>("LevelIcon");
        icon.stars = new[] { Add<Image>("Star1", icon.transform), Add<Image>("Star2", icon.transform), Add<Image>("Star3", icon.transform) };
        // checkFlagList must already be a list at this point, because Kit for the icon runs only
        // afterwards.
        icon.checkFlagList.Add(Go("Checked", icon.transform));
        Kit(icon);
        w.maker.iconPrefab = icon.gameObject;
        PageNumber pages = Add<PageNumber>("PageNumber", r);
        // pageselect is wired before Kit so that Kit does not replace it.
        pages.pageselect = w.pageSelect;
        w.pagenum = Kit(pages);
        w.additionUnlockConfirmRoot = Go("AdditionUnlockConfirm", r);
        w.confirmDialogPriceText = Label("Price", w.additionUnlockConfirmRoot.transform);
        // The window has a single addition price, 500.
        w.additionMomeyPrice = new[] { 500 };
        w.additionLockPrefab = Kit(Add<LevelIconAdditionLock>("AdditionLock", w.pageSelect.transform));
        // Kit runs last, after every hand-wired field.
        Kit(w);
    }
}

// A panel that starts hidden once its UITweens have registered (they register in Awake).
public class StartHidden : MonoBehaviour
{
    /// <summary>
    /// Runs once, on the first frame the object is active, and turns the object off; nothing here
    /// turns it back on.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
    }
}

// Layout: the panel that lies over this button while the panel is shown, so a tap hits the panel.
public class CoveredBy : MonoBehaviour
{
    /// <summary>
    /// Set only by Wire; this component holds the reference and does nothing with it itself.
    /// </summary>
    public GameObject panel;
}
