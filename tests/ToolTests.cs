using System.Collections.Generic;
using System.Reflection;
using JointItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
    static void Menu(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, 1, 0);
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>LevelCreator keeps `number` random missions and one final, and lifts the start point over a dropped mission's place.</summary>
    [Fact]
    public void LevelCreatorKeepsRandomSubsetAndPlacesStart()
    {
        LevelCreator creator = Make("Creator").AddComponent<LevelCreator>();
        creator.missionlist = new List<GameObject>();
        creator.finallist = new List<GameObject>();
        List<GameObject> missions = new List<GameObject>(), finals = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            missions.Add(Make("M" + i, null, i * 10));
            finals.Add(Make("F" + i));
        }
        creator.missionlist.AddRange(missions);
        creator.finallist.AddRange(finals.GetRange(0, 3));
        creator.startpoint = Make("Start").transform;
        Menu(creator, "CreartLevel");
        Assert.Equal(4, missions.FindAll(m => m).Count);
        Assert.Single(finals.GetRange(0, 3), f => f);
        Assert.Contains(missions, m => !m && Mathf.Abs(m.transform.position.x - creator.startpoint.position.x) < 0.01f);
        Assert.Equal(3.5f, creator.startpoint.position.y, 2);
    }

    /// <summary>ChangePrefab puts a copy of its prefab under itself at every reward point's local place.</summary>
    [Fact]
    public void ChangePrefabCopiesPrefabToEveryRewardPoint()
    {
        ChangePrefab changer = Make("Changer").AddComponent<ChangePrefab>();
        changer.prefab = new GameObject("Coin");
        Make("R1", null, 3).AddComponent<GuideNodeReward>();
        Make("R2", null, 7).AddComponent<GuideNodeReward>();
        Menu(changer, "changePrefab");
        Assert.Equal(2, changer.transform.childCount);
        List<float> xs = new List<float> { changer.transform.GetChild(0).localPosition.x, changer.transform.GetChild(1).localPosition.x };
        xs.Sort();
        Assert.Equal(new List<float> { 3, 7 }, xs);
    }

    /// <summary>The selector finds renderers (inactive too) and MaterialReplace swaps the old material on each.</summary>
    [Fact]
    public void MaterialReplaceSwapsMaterialsOnSelectedRenderers()
    {
        GameObject root = Make("Root");
        GameObjectSelector selector = root.AddComponent<GameObjectSelector>();
        SelectorRendererCondition condition = root.AddComponent<SelectorRendererCondition>();
        MaterialReplace replace = root.AddComponent<MaterialReplace>();
        Menu(selector, "Reset");
        Menu(condition, "Reset");
        Menu(replace, "Reset");
        Material old = new Material(), other = new Material(), fresh = new Material();
        Renderer a = Make("A", root.transform).AddComponent<Renderer>();
        a.sharedMaterials = new[] { old, other };
        GameObject hidden = Make("B", root.transform);
        Renderer b = hidden.AddComponent<Renderer>();
        b.sharedMaterials = new[] { old };
        hidden.SetActive(false);
        replace.oldMaterials.Add(old);
        replace.newMaterials.Add(fresh);
        Menu(condition, "CullResultWithResearch");
        Menu(replace, "Replace");
        Assert.Equal(new[] { fresh, other }, a.sharedMaterials);
        Assert.Equal(new[] { fresh }, b.sharedMaterials);
    }

    /// <summary>The component condition keeps objects with, or without, the named component; the flag condition keeps all.</summary>
    [Fact]
    public void SelectorConditionsCullResults()
    {
        GameObject root = Make("Root");
        GameObjectSelector selector = root.AddComponent<GameObjectSelector>();
        SelectorComponentCondition condition = root.AddComponent<SelectorComponentCondition>();
        SelectorEditorFlagCondition flag = root.AddComponent<SelectorEditorFlagCondition>();
        Menu(selector, "Reset");
        Menu(condition, "Reset");
        Menu(flag, "Reset");
        Make("WithCollider", root.transform).AddComponent<Collider>();
        Make("Plain", root.transform);
        condition.expectComponent = true;
        Menu(condition, "CullResultWithResearch");
        Assert.Equal(new[] { "WithCollider" }, selector.results.ConvertAll(c => c.name));
        condition.expectComponent = false;
        Menu(condition, "CullResultWithResearch");
        Assert.Equal(new[] { "Root", "Plain" }, selector.results.ConvertAll(c => c.name));
        Menu(flag, "CullResultWithResearch");
        Assert.Equal(3, selector.results.Count);
    }

    /// <summary>Replace swaps its placeholder for the object at ground height, same rotation and parent.</summary>
    [Fact]
    public void ReplaceSwapsPlaceholderOnGround()
    {
        GameObject parent = Make("Parent");
        GameObject holder = Make("Holder", parent.transform, 4);
        holder.transform.rotation = Quaternion.Euler(0, 90, 0);
        holder.SetActive(false);
        holder.AddComponent<Replace>().replaceObj = new GameObject("Tree");
        holder.SetActive(true);
        EngineHost.Step();
        Assert.False(holder);
        Transform tree = parent.transform.GetChild(0);
        Near(new Vector3(4, 0, 0), tree.position);
        Near(new Vector3(0, 90, 0), tree.eulerAngles);
    }

    /// <summary>Overlapping road points merge (the first takes the second's successor) and all remove themselves at start.</summary>
    [Fact]
    public void RoadPointsMergeAndRemoveThemselves()
    {
        RoadPoint a = Make("A").AddComponent<RoadPoint>(), b = Make("B").AddComponent<RoadPoint>(), c = Make("C", null, 9).AddComponent<RoadPoint>();
        b.next = c;
        EngineHost.Trigger(a.gameObject, b.gameObject, true);
        Assert.Same(c, a.next);
        Assert.False(b);
        EngineHost.Step();
        Assert.False(a);
        Assert.False(c);
    }

    /// <summary>The percent control gathers its joint items and drives them to the slider's (reversed) percent.</summary>
    [Fact]
    public void JointItemPercentControlFollowsSlider()
    {
        JointItemTargetPercentControl control = Make("Arm").AddComponent<JointItemTargetPercentControl>();
        List<MoveLocalItem> items = new List<MoveLocalItem>();
        for (int i = 0; i < 2; i++)
        {
            MoveLocalItem item = Make("Joint" + i, control.transform).AddComponent<MoveLocalItem>();
            Menu(item, "Reset");
            item.yAxis = true;
            item.actionLimit = new Vector2(0, 10);
            item.actionSpeed = 10;
            items.Add(item);
        }
        Menu(control, "GetJointItems");
        Assert.Equal(2, control.itemList.Count);
        EngineHost.Step();
        Assert.All(items, i => Assert.Equal(0, i.transform.localPosition.y, 2));
        Slider slider = Make("Slider").AddComponent<Slider>();
        slider.maxValue = 100;
        slider.value = 30;
        control.reverseSliderValue = true;
        control.OnSliderValueControl(slider);
        EngineHost.Run(0.3f);
        Assert.All(items, i => Assert.InRange(i.transform.localPosition.y, 1f, 5f));
        EngineHost.Run(1);
        Assert.All(items, i => Assert.Equal(7, i.transform.localPosition.y, 2));
    }

    /// <summary>The clamp-frame menu gives the car its own entry with the frame's place; the frame is then set per car.</summary>
    [Fact]
    public void ClampFrameConfigurationPerCar()
    {
        GameObject car = Make("car2");
        car.AddComponent<Rigidbody>();
        GameObject master = Make("Master", car.transform);
        master.SetActive(false);
        TrashmasterBehaviourControl control = master.AddComponent<TrashmasterBehaviourControl>();
        control.clampFrameTransform = Make("Clamp", master.transform).transform;
        ClampFrameConfigure shared = new ClampFrameConfigure { carNames = new List<string> { "car1", "car2" } };
        control.carClampFrameConfigureList.Add(shared);
        control.clampFrameTransform.localPosition = new Vector3(1, 2, 3);
        Menu(control, "ClampFrameConfigure");
        Assert.Equal(new[] { "car1" }, shared.carNames);
        Assert.Equal(2, control.carClampFrameConfigureList.Count);
        control.AdjustClampFrameLocalPosition("car1");
        Near(Vector3.zero, control.clampFrameTransform.localPosition);
        control.AdjustClampFrameLocalPosition("car2");
        Near(new Vector3(1, 2, 3), control.clampFrameTransform.localPosition);
        control.AdjustClampFrameLocalPosition("car9");
        Near(new Vector3(1, 2, 3), control.clampFrameTransform.localPosition);
    }

    /// <summary>DemoScript1 lists components by type name, inactive children only when asked.</summary>
    [Fact]
    public void DemoScriptListsComponentsByTypeName()
    {
        DemoScript1 demo = Make("Demo").AddComponent<DemoScript1>();
        Make("On", demo.transform).AddComponent<Collider>();
        GameObject off = Make("Off", demo.transform);
        off.AddComponent<Collider>();
        off.SetActive(false);
        demo.targetTypeName = "Collider";
        Menu(demo, "GetComponentList");
        Assert.Single(demo.list);
        Assert.Equal("On", demo.current.name);
        demo.includeInactive = true;
        Menu(demo, "GetComponentList");
        Assert.Equal(2, demo.list.Count);
    }
}
