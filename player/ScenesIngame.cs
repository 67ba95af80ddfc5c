/*
 * Registers the ingame prefabs and builds the ingame scene. Each level prefab is Level's plain
 * node graph passed through Levels with its number, and the drivable trucks and trashmaster bodies
 * have separate keys. Master wires seven joint sequences to the body's state setters and lays out
 * its worker paths. Ingame builds the camera rig, the game rule and the UI controller, points them
 * at each other, wires the UI buttons to the rule, and hands the UI to IngameParts. The camera
 * view names must agree across the rig views, the truck's view objects and the rule's view-name
 * fields.
 */
using JointItems;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

// The ingame scene, the level, truck and tip prefabs.
public static partial class GameScenes
{
    static void RegisterIngame()
    {
        for (int i = 1; i <= 60; i++)
        {
            string name = "Level" + i;
            // n copies i so each lambda keeps its own number, and n % 5 != 0 decides whether Level
            // places a bin. Level7 gets Level(name, true), and Levels then adds two more bins;
            // Level10 gets no bin, and Levels turns it into a car park.
            int n = i;
            EngineHost.Prefabs["Level/" + name] = () => Levels(Level(name, n % 5 != 0), n).gameObject;
        }
        // FreeMode already matches the factory's shape, so it is stored directly.
        EngineHost.Prefabs["Level/FreeMode"] = FreeMode;
        for (int i = 1; i <= 8; i++)
        {
            string car = "car" + i;
            // The drivable truck is Truck with game true.
            EngineHost.Prefabs["Bus/" + car] = () => Truck(car, true);
        }
        for (int i = 1; i <= 6; i++)
        {
            string master = "trashmaster" + i;
            EngineHost.Prefabs["Bus/" + master] = () => Master(master);
        }
        // Each foreach pass has its own tip variable, so every lambda keeps its own key. Each tip
        // prefab is a bare Tip component.
        foreach (string tip in new[] { "TipLevel1", "TipLevel2", "TipLevel2_2", "TipLevel3", "TipLevel3_2" })
        {
            EngineHost.Prefabs[tip] = () => Prefab<Tip>(tip);
        }
        EngineHost.Prefabs["ParkInfo"] = () => Prefab<ParkInfo>("ParkInfo", p =>
        {
            // ParkInfo's root is a RectTransform on its own object, added before the images.
            p.root = p.gameObject.AddComponent<RectTransform>();
            p.parkTypeImages = new Image[11];
            for (int i = 0; i < 11; i++)
            {
                // Image i is named after ParkType value i; a value with no named member prints as
                // its number.
                p.parkTypeImages[i] = Add<Image>(((ParkInfo.ParkType)i).ToString(), p.transform);
            }
            Kit(p);
        });
        // The fuel panel: each option's button lies under its mask; the Garage button shows in the ingame scene only.
        EngineHost.Prefabs["OilAddCanvas"] = () => Prefab<OilAddCanvas>("OilAddCanvas", o =>
        {
            Transform r = o.transform;
            o.oilPayMoney = 200;
            o.buyButton = Btn("buyButton", r).gameObject;
            o.garageButton = Btn("garageButton", r).gameObject;
            // Kit runs before the wiring because the three masks passed as covers below are fields
            // that Kit fills. buyButton and garageButton were set before Kit, so Kit keeps them.
            Kit(o);
            o.WatchReward = AdButton("WatchReward", r, o.watchADsMask);
            Wire(Btn("CashBuy", r), o, "CashBuy", o.cashMask);
            Wire(o.buyButton.GetComponent<Button>(), o, "OnRealMoneyBuy", o.buyButtonMask);
            Wire(o.garageButton.GetComponent<Button>(), o, "OnGarage");
            Wire(Btn("Close", r), o, "OnClose");
        });
        // PPAddCanvas is an empty object.
        EngineHost.Prefabs["PPAddCanvas"] = () => Go("PPAddCanvas");
    }

    // The plain level: start node -> guide point at the bin -> guide point at the dump -> "ClearTrash", whose guide point is
    // started again after each dump (a dump that leaves trash behind is asked for again); one bin (none in a car park); a
    // death zone. The truck posts "MissionComplete" once the bin's trash is dumped.
    static TrashcanCreator Level(string name, bool bin = true)
    {
        TrashcanCreator c = Add<TrashcanCreator>(name);
        Transform r = c.transform;
        // An empty marker 3 units behind the level origin.
        Go("TargetbackwardPoint", r).transform.localPosition = new Vector3(0, 0, -3);
        c.initNode = Add<InitTrashmaterNode>("Start", r);
        GuidePointNode toBin = Guide("GuideBin", r, new Vector3(0, 0, 10));
        // Car-park levels pass bin false, so they have no object named Bin; Levels relies on this
        // before it looks one up.
        if (bin)
        {
            // The single bin sits 3 units to the side of GuideBin and holds 40.
            Bin("Bin", r, new Vector3(3, 0, 10), 40);
        }
        GuidePointNode toDump = Guide("GuideDump", r, new Vector3(20, 0, 30));
        NotificationNode dump = Add<NotificationNode>("Dump", r);
        dump.notificationName = "ClearTrash";
        // Links run Start → GuideBin → GuideDump → Dump. Levels later rewires initNode.nextNodes
        // for some level numbers and finds GuideBin by its name.
        c.initNode.nextNodes.Add(toBin);
        toBin.nextNodes.Add(toDump);
        toDump.nextNodes.Add(dump);
        dump.nextNodes.Add(toDump);
        // The DeadZone sits 20 units to the left of the origin.
        Add<DeadZone>("DeadZone", r).transform.localPosition = new Vector3(-20, 0, 0);
        return c;
    }

    static GuidePointNode Guide(string name, Transform parent, Vector3 at)
    {
        // Each guide point gets a Collider and a child named view that is marked as a Target on
        // the minimap.
        GuidePointNode g = Add<GuidePointNode>(name, parent);
        g.transform.localPosition = at;
        g.gameObject.AddComponent<Collider>();
        g.view = Go("view", g.transform);
        g.view.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Target;
        return g;
    }

    // Free mode: the plain level plus cash points (GuideNodeReward).
    static GameObject FreeMode()
    {
        // Free mode keeps the default bin and is not passed through Levels.
        TrashcanCreator c = Level("FreeMode");
        FreeModeRandomPoint pool = Add<FreeModeRandomPoint>("CashPoints", c.transform);
        pool.points = new System.Collections.Generic.List<GameObject>();
        pool.usingPoins = new System.Collections.Generic.List<GameObject>();
        // Three candidate cash points, all inactive, with totalPoints 2 and changePointsNumber 1;
        // usingPoins starts empty.
        pool.totalPoints = 2;
        pool.changePointsNumber = 1;
        for (int i = 1; i <= 3; i++)
        {
            GameObject p = Go("Cash" + i, pool.transform, false);
            p.AddComponent<Collider>();
            p.AddComponent<GuideNodeReward>();
            pool.points.Add(p);
        }
        return c.gameObject;
    }

    // A car: the show model (Garage) or the drivable truck (ingame) with its trigger child "ParkCube".
    static GameObject Truck(string car, bool game)
    {
        // Both versions share the root name, the Chassis/ContainerPosition child and a PartyBus
        // with an empty trashmasterName.
        GameObject root = Go(car);
        Go("ContainerPosition", Go("Chassis", root.transform).transform);
        PartyBus bus = root.AddComponent<PartyBus>();
        bus.CarName = car;
        bus.trashmasterName = "";
        bus.body = new Material();
        bus.wheel = new Material();
        if (game)
        {
            TrashmasterCarAnimator a = root.AddComponent<TrashmasterCarAnimator>();
            // One RCCCarControllerV2 serves both as the animator's targetCar and as the bus's car.
            a.targetCar = bus.car = root.AddComponent<RCCCarControllerV2>();
            a.carRigidbody = root.AddComponent<Rigidbody>();
            a.trashMasterRoot = root.transform;
            a.wheelRotationAdjustList = new WheelRotationAdjust[0];
            SpecialCameraView views = root.AddComponent<SpecialCameraView>();
            // View objects named CollectView and ClearView, the same names the game rule uses for
            // its collect and clear camera views.
            foreach (string v in new[] { "CollectView", "ClearView" })
            {
                views.views.Add(new SpecialView { viewName = v, targetTransform = Go(v, root.transform).transform });
            }
            root.AddComponent<PathWalker>();
            root.AddComponent<VehiclePositionAiControl>();
            // ParkCube is a child that carries the truck's trigger Collider.
            Go("ParkCube", root.transform).AddComponent<Collider>();
            // The Player point is what the PlayerMarker in IngameParts tracks.
            root.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Player;
        }
        return root;
    }

    // The garbage body: seven joint sequences (one moving part each), a worker that walks to the bin and back.
    static GameObject Master(string name)
    {
        TrashmasterBehaviourControl m = Add<TrashmasterBehaviourControl>(name);
        Transform r = m.transform;
        m.adjustTrashCanDuration = 0.5f;
        // The Hook object, 2 units behind the body, is the connected-trashcan parent.
        m.connectedTrashcanParentTransform = Go("Hook", r).transform;
        m.connectedTrashcanParentTransform.localPosition = new Vector3(0, 0, -2);
        m.clampFrameTransform = Go("ClampFrame", r).transform;
        // Two clamp-frame targets split the eight trucks: car1 to car4 use (0, 1, -1), and car5 to
        // car8 use (0, 1.5, -1.5).
        m.carClampFrameConfigureList.Add(new ClampFrameConfigure { carNames = { "car1", "car2", "car3", "car4" }, targetPosition = new Vector3(0, 1, -1) });
        m.carClampFrameConfigureList.Add(new ClampFrameConfigure { carNames = { "car5", "car6", "car7", "car8" }, targetPosition = new Vector3(0, 1.5f, -1.5f) });
        JointItemTargetPercentControl lid = Add<JointItemTargetPercentControl>("Lid", r);
        lid.itemList.Add(Joint("LidJoint", lid.transform));
        // The lid slider runs from 0 to 100 and starts at 100.
        Slider lever = Add<Slider>("LidSlider", lid.transform);
        lever.maxValue = 100;
        lever.value = 100;
        m.trashRandom = Add<TrashRandom>("TrashTypes", r);
        // Both trash types start inactive.
        m.trashRandom.trashTypes.Add(Go("Trash1", m.trashRandom.transform, false));
        m.trashRandom.trashTypes.Add(Go("Trash2", m.trashRandom.transform, false));
        // Four joints in all. Each open and close pair drives one joint, to 100 and back to 0
        // percent, and HitClamp drives Hit to 100 and then to 0 within one sequence.
        MoveLocalItem clamp = Joint("Clamp", r), arms = Joint("Arms", r), box = Joint("Container", r), hit = Joint("Hit", r);
        m.openCapClampSequence = Sequence("OpenClamp", r, clamp, 100);
        m.closeCapClampSequence = Sequence("CloseClamp", r, clamp, 0);
        m.repeatedlyHitCapClampSequence = Sequence("HitClamp", r, hit, 100, 0);
        m.openArcShapedSequence = Sequence("OpenArms", r, arms, 100);
        m.closeArcShapedSequence = Sequence("CloseArms", r, arms, 0);
        m.openContainerSequence = Sequence("OpenContainer", r, box, 100);
        m.closeContainerSequence = Sequence("CloseContainer", r, box, 0);
        // The set_ names are property setters called as methods with the given bool, so finishing
        // OpenClamp sets isOpenCapClampState to true. OpenArms's finishEvent gets three listeners,
        // and HitClamp's gets none.
        EngineHost.Listen(m.openCapClampSequence.finishEvent, m, "set_isOpenCapClampState", true);
        EngineHost.Listen(m.closeCapClampSequence.finishEvent, m, "set_isOpenCapClampState", false);
        EngineHost.Listen(m.openArcShapedSequence.finishEvent, m, "set_isOpenArcShapedState", true);
        EngineHost.Listen(m.openArcShapedSequence.finishEvent, m, "FreshCollitionTrashInfo", 1f);
        EngineHost.Listen(m.openArcShapedSequence.finishEvent, m, "SetTrash");
        EngineHost.Listen(m.closeArcShapedSequence.finishEvent, m, "set_isOpenArcShapedState", false);
        EngineHost.Listen(m.openContainerSequence.finishEvent, m, "set_isOpenContainerState", true);
        EngineHost.Listen(m.openContainerSequence.finishEvent, m, "FreshClearTrashInfo", 1f);
        EngineHost.Listen(m.closeContainerSequence.finishEvent, m, "set_isOpenContainerState", false);
        TrashcanWorker w = m.Worker = Add<TrashcanWorker>("Worker", r);
        w.splineWalker = w.gameObject.AddComponent<PathWalker>();
        // Three local points: Home at the origin, AtBin at (1, 0, -2) and AtArms at (1, 0, -1).
        // The worker goes to AtBin to connect and to disconnect, to AtArms for the arms and the
        // backward step, and to Home to reset.
        Transform home = Point("Home", r, Vector3.zero), atBin = Point("AtBin", r, new Vector3(1, 0, -2)), atArms = Point("AtArms", r, new Vector3(1, 0, -1));
        w.connectPath.Add(atBin);
        w.arcShapePath.Add(atArms);
        w.disConnectTrashcanPath.Add(atBin);
        w.backwardTrashcanPath.Add(atArms);
        w.resetTrashcanPath.Add(home);
        return m.gameObject;
    }

    static Transform Point(string name, Transform parent, Vector3 at)
    {
        Transform t = Go(name, parent).transform;
        t.localPosition = at;
        return t;
    }

    // A part that moves 1 unit in 1 s of unscaled time.
    static MoveLocalItem Joint(string name, Transform parent)
    {
        MoveLocalItem j = Add<MoveLocalItem>(name, parent);
        j.itemRoot = j.transform;
        j.actionLimit = new Vector2(0, 1);
        j.actionSpeed = 1;
        j.xAxis = true;
        j.updateType = JointItems.UpdateType.IgnoreTimeScale;
        // No sub-joints are attached.
        j.subJointItem = new System.Collections.Generic.List<JointItemConfigure>();
        return j;
    }

    static JointItemSequenceAction Sequence(string name, Transform parent, JointItem item, params float[] percents)
    {
        // Adds one step per percent, in the order given, all on the same item; for example,
        // Sequence(…, hit, 100, 0) makes two steps.
        JointItemSequenceAction s = Add<JointItemSequenceAction>(name, parent);
        foreach (float p in percents)
        {
            s.sequenceAction.Add(new JointItemConfigure { item = item, targetPercent = p });
        }
        return s;
    }

    static void Ingame()
    {
        SmoothFollow rig = Add<SmoothFollow>("CameraRig");
        // Six views: three driving cameras and three action views, named exactly as the rule's
        // view-name fields below expect.
        foreach (string v in new[] { "Camera1", "Camera2", "Camera3", "CollectView", "ClearView", "ConnectView" })
        {
            rig.views.Add(new SmoothFollow.CameraView { name = v });
        }
        // The camera is a child of the rig, and the rig's transform is also cameraNormalParent.
        Transform cam = Go("Camera", rig.transform).transform;

        CarParkGameRule rule = Add<CarParkGameRule>("GameRule");
        CarParkUICtrl ui = Add<CarParkUICtrl>("UI");
        Transform u = ui.transform;
        rule.levelMissionInfo = Add<MissionInfo>("MissionInfo");
        rule.trashcanLoader = Add<TrashcanLoader>("TrashcanLoader");
        rule.followCamera = rig;
        rule.cameraNormalParent = rig.transform;
        rule.cameraTransform = cam;
        // Player is an empty root object.
        rule.player = Go("Player");
        rule.uiCtrl = ui;
        rule.cameraList = new[] { "Camera1", "Camera2", "Camera3" };
        rule.firstCameraViewName = "Camera1";
        rule.collectTrashActionCameraViewName = "CollectView";
        rule.clearTrashActionCameraViewName = "ClearView";
        rule.connectTrashcanActionCameraviewName = "ConnectView";
        rule.timeToClearTrashStrList.Add("Time to clear the trash!");
        rule.notEnoughSpaceToColloceNextTrashcanStrList.Add("Not enough space for the next trashcan!");
        rule.emptyTrashmasterCurrentTrashWeightList.Add("The truck is empty: collect some trash!");
        MenuTipInfo tips = rule.trashmasterCapacityTips = Add<MenuTipInfo>("CapacityTips", u);
        tips.infoTextMesh = Label("Text", tips.transform);
        tips.infoTween = Tween("CapacityTip", tips.transform);
        // The capacity tip's text and tween sit under it. Its own tweenName is left empty, while
        // the tween itself is named CapacityTip.
        tips.tweenName = "";

        // The rule and the UI point at each other.
        ui.gameRule = rule;
        ui.gameMap = Kit(Add<MiniMap>("MiniMap", u));
        ui.pause = Panel("pause", u, "Pause");
        // Each Panel starts hidden. The win panel holds its over, new-record and star tweens, plus
        // a hidden FreemodeTip.
        ui.win = Panel("win", u, "win", "winOver", "winOverButton", "NewRecord", "Star1", "Star2", "Star3");
        Tween("FreemodeTip", ui.win.transform, true);
        ui.fail = Panel("fail", u, "Fail");
        ui.result = Panel("result", u, "Result", "resultOver", "ResultOverButton");
        // The pause and fail panels each get their own skip-level button.
        SkipLevelButton(ui.pause.transform);
        SkipLevelButton(ui.fail.transform);
        foreach (string t in new[] { "ShowInfo", "BestStar1", "BestStar2", "BestStar3", "CarUIControl", "FreeHideAnim", "EatAnimation" })
        {
            Tween(t, u);
        }
        // Kit must run before these Wire calls, because collectTrashButton, arcShapeActionButton,
        // clearTrashButton and skipButton are fields that Kit fills.
        Kit(ui);
        Wire(ui.collectTrashButton, rule, "CollectTrashButtonClick");
        Wire(ui.arcShapeActionButton, rule, "ArcShapeActionButtonClick");
        Wire(ui.clearTrashButton, rule, "ClearTrashButtonClick");
        Wire(ui.skipButton, rule, "OnSkipTrashmasterAnimation");

        Kit(Add<OiShowlPanel>("OilPanel", u)).warmingFloat = 20;
        Kit(Add<FreeModHit>("FreeModHit", u));
        Text added = Label("FreeModeMoney", u, "0");
        added.gameObject.AddComponent<TextChangeAnimation>();
        added.gameObject.AddComponent<UITextAddAnimation>();
        Kit(Add<EnterFreeModeManager>("EnterFreeModeManager", u));
        Settings(u);
        CtrlChoose ctrl = Add<CtrlChoose>("CtrlChoose", u);
        ctrl.yess = new[] { Go("Ctrl1", ctrl.transform), Go("Ctrl2", ctrl.transform), Go("Ctrl3", ctrl.transform) };
        Kit(ctrl);
        // The Dpad is created after Kit and assigned directly as DirCtrl's button.
        Kit(Add<DirCtrl>("DirCtrl", u)).button = Add<CnControls.DpadAxis>("Dpad", u);
        // Needs ui.gameMap, set above, because the player marker goes under the minimap.
        IngameParts(ui);
    }

    static GameObject Panel(string name, Transform parent, params string[] tweens)
    {
        GameObject p = Go(name, parent);
        foreach (string t in tweens)
        {
            Tween(t, p.transform);
        }
        // StartHidden is added after the tweens, so they exist before the panel turns itself off.
        p.AddComponent<StartHidden>();
        return p;
    }

    // The "watch an ad to skip the level" button of the pause and fail panels.
    static void SkipLevelButton(Transform panel)
    {
        // The reward component lives on the tween object. Kit fills watchAdButton, which is then
        // wired to OnWatchVideo, and OnReward calls SkipLevel on a NextLevelIsUnlock added to the
        // same object.
        WatchADsGetRewardNoWait w = Tween("WatchAdSkipLevelButton", panel).gameObject.AddComponent<WatchADsGetRewardNoWait>();
        Kit(w).keyWord = "SkipLevel";
        Wire(w.watchAdButton, w, "OnWatchVideo");
        EngineHost.Listen(w.OnReward, w.gameObject.AddComponent<NextLevelIsUnlock>(), "SkipLevel");
    }
}
