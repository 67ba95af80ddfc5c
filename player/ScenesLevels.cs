/*
 * Adds what a level number calls for on top of Level's plain graph, and builds the ingame scene's
 * player marker, tutorial, ride car and scenery. Levels finds GuideBin and Bin by the names Level
 * gives them and rewires initNode.nextNodes, so renaming either object breaks the lookup. Park
 * builds the park → door → success chain used by every fifth level. Designer fills level 6 with
 * tool components under a Designer child. IngameParts is called from Ingame once the minimap
 * exists, and it ends with Scenery.
 */
using JointItems;
using UnityEngine;
using UnityEngine.UI;

// What the numbered levels hold beyond the plain layout, and the ingame scene's tutorial, ride, minimap and scenery parts.
public static partial class GameScenes
{
    // Level 2 opens with a tutorial step and a tip step; from level 3 three 50 kg bins
    // outweigh the 100 kg truck; every fifth level is a car park: park step, door, success, no bins; level 6 holds the
    // level designer's tools.
    static TrashcanCreator Levels(TrashcanCreator c, int n)
    {
        Transform r = c.transform;
        // GuideBin is read as a MissionNode so it can go straight into the new node lists.
        MissionNode toBin = r.Find("GuideBin").GetComponent<MissionNode>();
        if (n == 2)
        {
            TipNode tip = Add<TipNode>("TipStep", r);
            tip.tip = Go("TipView", tip.transform);
            tip.nextNodes.Add(toBin);
            TutorialNode tutorial = Add<TutorialNode>("TutorialStep", r);
            tutorial.target = InGameTutorial.TutorialTarget.Parking;
            tutorial.allShowTutorialEveryTime = false;
            tutorial.nextNodes.Add(tip);
            // Level 2 becomes Start → TutorialStep → TipStep → GuideBin; replacing the list drops
            // the direct Start → GuideBin link.
            c.initNode.nextNodes = new System.Collections.Generic.List<MissionNode> { tutorial };
        }
        if (n % 5 == 0)
        {
            // Replacing the list sends Start to Park. The guide chain Level built stays in the
            // level but is no longer reached from Start.
            c.initNode.nextNodes = new System.Collections.Generic.List<MissionNode> { Park(r) };
        }
        else if (n >= 3)
        {
            // Only non-park levels from 3 on get here, so Find always has a Bin to return, since
            // park levels were built without one. Level 7, for example, ends with three 50 kg
            // bins, the first raised from 40.
            r.Find("Bin").GetComponent<TrashcanControl>().trashWeight = 50;
            Bin("Bin2", r, new Vector3(-3, 0, 14), 50);
            Bin("Bin3", r, new Vector3(3, 0, 18), 50);
        }
        if (n == 6)
        {
            // Level 6 is not a park level, so it keeps its three bins alongside the tools.
            Designer(c);
        }
        return c;
    }

    static TrashcanControl Bin(string name, Transform parent, Vector3 at, float weight)
    {
        // Shared with Level: the bin gets a Collider, a Trashcan minimap point, a Trigger child,
        // and a Trash child that currentTrash points to.
        TrashcanControl bin = Add<TrashcanControl>(name, parent);
        bin.transform.localPosition = at;
        bin.gameObject.AddComponent<Collider>();
        bin.gameObject.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Trashcan;
        bin.trashWeight = weight;
        bin.trashcanTriggerTransform = Go("Trigger", bin.transform).transform;
        bin.currentTrash = Go("Trash", bin.transform);
        return bin;
    }

    // The park bay (centre and four side triggers, held 2 s), then the yard door that opens for the truck's "ParkCube"
    // only, then the success step.
    static ParkCarNode Park(Transform r)
    {
        ParkCarNode park = Add<ParkCarNode>("Park", r);
        // Park sits where GuideBin does, 10 units ahead of the origin.
        park.transform.localPosition = new Vector3(0, 0, 10);
        park.keepTime = 2;
        ParkArea area = park.parckAre = Add<ParkArea>("ParkArea", park.transform);
        area.gameObject.AddComponent<MiniMapPoint>().type = MiniMapPoint.MiniPointType.Target;
        area.center = Add<ParkTriger>("ParkCenter", area.transform);
        area.Sides = new ParkTriger[4];
        for (int i = 0; i < 4; i++)
        {
            area.Sides[i] = Add<ParkTriger>("ParkSide" + (i + 1), area.transform);
        }
        area.parkareashow = Go("Show", area.transform);
        DoorNode door = Add<DoorNode>("Door", r);
        door.triggerColliders = new[] { door.gameObject.AddComponent<Collider>() };
        door.specialKeyWord = "Cube";
        // A mask value of 1 is the bit for layer 0 alone.
        door.triggerLayers = new LayerMask { value = 1 };
        door.view = Go("view", door.transform);
        // The Gate tween starts hidden, and its tweenName is changed to Door after Tween has set
        // it to Gate.
        Tween("Gate", door.transform, true).tweenName = "Door";
        park.nextNodes.Add(door);
        // Success follows the door, and no node follows Success.
        door.nextNodes.Add(Add<SuccessNode>("Success", r));
        return park;
    }

    // The designer's tools as they sit in a level: level creator at the root, prefab changer over two reward marks,
    // selector with its conditions and material swap, a placeholder and road points (they act when the level loads),
    // the component lister.
    static void Designer(TrashcanCreator c)
    {
        Transform tools = Go("Designer", c.transform).transform;
        LevelCreator creator = c.gameObject.AddComponent<LevelCreator>();
        creator.missionlist = new System.Collections.Generic.List<GameObject>();
        creator.finallist = new System.Collections.Generic.List<GameObject>();
        for (int i = 1; i <= 6; i++)
        {
            // Mission1 to Mission6 sit at x 10 to 60, all at z 40.
            creator.missionlist.Add(Point("Mission" + i, tools, new Vector3(i * 10, 0, 40)).gameObject);
        }
        for (int i = 1; i <= 3; i++)
        {
            creator.finallist.Add(Go("Final" + i, tools));
        }
        creator.startpoint = Go("DesignStart", tools).transform;
        ChangePrefab changer = Add<ChangePrefab>("ChangePrefab", tools);
        changer.prefab = Go("RewardModel", tools);
        // Both reward marks have doOnce set to false.
        Point("RewardMark1", tools, new Vector3(5, 0, 5)).gameObject.AddComponent<GuideNodeReward>().doOnce = false;
        Point("RewardMark2", tools, new Vector3(-5, 0, 5)).gameObject.AddComponent<GuideNodeReward>().doOnce = false;
        GameObjectSelector houses = Selector("HouseSelector", tools, "Renderer"), yard = Selector("YardSelector", tools, "Transform");
        Renderer house = Add<Renderer>("House", houses.transform);
        // The old material is the house's own shared material instance, so swap.oldMaterials holds
        // that exact object.
        house.sharedMaterials = new[] { new Material { name = "OldWall" } };
        MaterialReplace swap = houses.gameObject.AddComponent<MaterialReplace>();
        swap.selector = Condition<SelectorRendererCondition>(houses);
        swap.oldMaterials.Add(house.sharedMaterials[0]);
        swap.newMaterials.Add(new Material { name = "NewWall" });
        Go("Plain", yard.transform);
        Go("Fence", yard.transform).AddComponent<Collider>();
        // The yard selector carries a component condition with expectComponent true and an
        // editor-flag condition.
        Condition<SelectorComponentCondition>(yard).expectComponent = true;
        Condition<SelectorEditorFlagCondition>(yard);
        // Replace's replaceObj is an inactive Tree.
        Add<Replace>("TreeHolder", tools).replaceObj = Go("Tree", tools, false);
        RoadPoint a = Add<RoadPoint>("RoadPoint1", tools);
        // RoadPoint1 links to RoadPoint2, and RoadPoint2 has no next.
        a.next = Add<RoadPoint>("RoadPoint2", tools);
        DemoScript1 demo = Add<DemoScript1>("DemoScript1", tools);
        demo.targetTypeName = "Collider";
        // The lister aimed at Collider has one inactive and one active child, each with a
        // Collider.
        Go("Off", demo.transform, false).AddComponent<Collider>();
        Go("On", demo.transform).AddComponent<Collider>();
    }

    static GameObjectSelector Selector(string name, Transform parent, string type)
    {
        GameObjectSelector s = Add<GameObjectSelector>(name, parent);
        // The selector's only root is its own transform.
        s.roots.Add(s.transform);
        s.targetTypeName = type;
        return s;
    }

    static T Condition<T>(GameObjectSelector s) where T : SelectorCondition
    {
        // The condition sits on the selector's object and points back at that selector.
        T c = s.gameObject.AddComponent<T>();
        c.targetSelector = s;
        return c;
    }

    static void IngameParts(CarParkUICtrl ui)
    {
        MiniMapPointTrack track = Add<MiniMapPointTrack>("PlayerMarker", ui.gameMap.transform);
        // The marker's Image rect is its currentTransform, and it always tracks the Player point
        // that Truck adds.
        track.currentTransform = track.gameObject.AddComponent<Image>().rectTransform;
        track.targetMapType = MiniMapPoint.MiniPointType.Player;
        track.keyWord = "";
        track.alwayTrack = true;
        // The tutorial's single item targets Parking, the same target that level 2's TutorialNode
        // uses.
        Add<InGameTutorial>("InGameTutorial", ui.transform).items.Add(new InGameTutorial.TutorialItems { target = InGameTutorial.TutorialTarget.Parking });
        GameObject car = Go("RideCar");
        // RideCar starts with isCanUse false, and the RideTriger placed at world (4, 0, 2) holds
        // it.
        car.AddComponent<VehicleController>().isCanUse = false;
        RideTriger ride = Add<RideTriger>("RideTriger");
        ride.transform.position = new Vector3(4, 0, 2);
        ride.car = car;
        Scenery();
    }

    // One of each scenery part.
    static void Scenery()
    {
        Transform s = Go("Scenery").transform;
        Add<Renderer>("ColorDoor", s).gameObject.AddComponent<ColorDoor>();
        Add<Light>("LightChange", s).gameObject.AddComponent<LightChange>();
        Add<Renderer>("Pai", s).gameObject.AddComponent<Pai>();
        LampCull lamp = Add<LampCull>("LampCull", s);
        lamp.gameObject.AddComponent<Renderer>();
        lamp.light = Add<Projector>("Lamp", lamp.transform);
        DancePeople dancer = Add<Animator>("DancePeople", s).gameObject.AddComponent<DancePeople>();
        dancer.walkPoints = new[] { Point("Dance1", s, new Vector3(0, 0, 2)), Point("Dance2", s, new Vector3(0, 0, 4)) };
        // These two markers sit at the scene root, not under Scenery.
        Point("Rubbish_Ctiy", null, new Vector3(-700, 0, 500));
        Point("Rubbish_Country", null, new Vector3(300, 0, -200));
        // CarPark sits at (200, 0, 0) under Scenery and carries an AutoReviseCarPark.
        Point("CarPark", s, new Vector3(200, 0, 0)).gameObject.AddComponent<AutoReviseCarPark>();
        FrameImageAnimation frames = Add<FrameImageAnimation>("FrameImageAnimation", s);
        frames.framesParent = frames.transform;
        // framesParent is the animation's own transform, and the three children Frame1 to Frame3
        // are its frames, with frameInterval 0.5.
        frames.frameInterval = 0.5f;
        for (int i = 1; i <= 3; i++)
        {
            frames.frames.Add(Go("Frame" + i, frames.transform).transform);
        }
    }
}
