using System.Collections.Generic;
using JointItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level designer's tools as level 6 holds them, and the truck body's editor parts.</summary>
public class ToolTests : LevelTest
{
    static T Tool<T>(string name) where T : Component => Part("Designer/" + name).GetComponent<T>();

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>LevelCreator keeps `number` random missions and one final, and lifts the start point over a kept mission's place.</summary>
    [Fact]
    public void LevelCreatorKeepsRandomSubsetAndPlacesStart()
    {
        Play(6, 0.1f);
        LevelCreator creator = Find<LevelCreator>();
        List<GameObject> missions = new List<GameObject>(creator.missionlist), finals = new List<GameObject>(creator.finallist);
        typeof(LevelCreator).GetMethod("CreartLevel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(creator, null);
        Assert.Equal(4, missions.FindAll(m => m).Count);
        Assert.Single(finals, f => f);
        Assert.Contains(missions, m => m && Mathf.Abs(m.transform.position.x - creator.startpoint.position.x) < 0.01f);
        Assert.Equal(2.5f, creator.startpoint.position.y, 2);
    }

    /// <summary>ChangePrefab puts a copy of its prefab under itself at every reward point's local place.</summary>
    [Fact]
    public void ChangePrefabCopiesPrefabToEveryRewardPoint()
    {
        Play(6, 0.1f);
        ChangePrefab changer = Tool<ChangePrefab>("ChangePrefab");
        changer.changePrefab();
        Assert.Equal(2, changer.transform.childCount);
        List<float> xs = new List<float> { changer.transform.GetChild(0).localPosition.x, changer.transform.GetChild(1).localPosition.x };
        xs.Sort();
        Assert.Equal(new List<float> { -5, 5 }, xs);
    }

    /// <summary>The renderer selector finds the houses and MaterialReplace swaps their old material.</summary>
    [Fact]
    public void MaterialReplaceSwapsMaterialsOnSelectedRenderers()
    {
        Play(6, 0.1f);
        Tool<SelectorRendererCondition>("HouseSelector").CullResultWithResearch();
        Tool<MaterialReplace>("HouseSelector").Replace();
        Assert.Equal("NewWall", Tool<Renderer>("HouseSelector/House").sharedMaterials[0].name);
    }

    /// <summary>The component condition keeps objects with, or without, the named component; the flag condition keeps all; a type in a nested namespace gives its own name as the search filter.</summary>
    [Fact]
    public void SelectorConditionsCullResults()
    {
        Play(6, 0.1f);
        GameObjectSelector yard = Tool<GameObjectSelector>("YardSelector");
        SelectorComponentCondition condition = yard.GetComponent<SelectorComponentCondition>();
        condition.CullResultWithResearch();
        Assert.Equal(new[] { "Fence" }, yard.results.ConvertAll(c => c.name));
        condition.expectComponent = false;
        condition.CullResultWithResearch();
        Assert.Equal(new[] { "YardSelector", "Plain" }, yard.results.ConvertAll(c => c.name));
        yard.GetComponent<SelectorEditorFlagCondition>().CullResultWithResearch();
        Assert.Equal(3, yard.results.Count);
        Assert.Equal("t:Image ", GameObjectSelector.GetFilterStr(typeof(Image)));
    }

    /// <summary>As the level loads, Replace swaps its placeholder for the object at ground height, and the road points remove themselves.</summary>
    [Fact]
    public void PlaceholderAndRoadPointsActAtLoad()
    {
        Play(6, 0.1f);
        Assert.Null(Find<Replace>());
        Assert.Null(Find<RoadPoint>());
        Near(Vector3.zero, Part("Designer/Tree(Clone)").transform.localPosition);
    }

    /// <summary>DemoScript1 lists components by type name, inactive children only when asked.</summary>
    [Fact]
    public void DemoScriptListsComponentsByTypeName()
    {
        Play(6, 0.1f);
        DemoScript1 demo = Tool<DemoScript1>("DemoScript1");
        Assert.Single(demo.list);
        Assert.Equal("On", demo.current.name);
        demo.includeInactive = true;
        demo.GetComponentList();
        Assert.Equal(2, demo.list.Count);
    }

    /// <summary>The truck body's lid follows its slider's percent.</summary>
    [Fact]
    public void JointItemPercentControlFollowsSlider()
    {
        Play(4, 0.1f);
        JointItemTargetPercentControl lid = Find<JointItemTargetPercentControl>();
        Slider slider = lid.transform.Find("LidSlider").GetComponent<Slider>();
        slider.value = 30;
        lid.OnSliderValueControl(slider);
        EngineHost.Run(1);
        Assert.Equal(0.3f, lid.itemList[0].transform.localPosition.x, 2);
    }

    /// <summary>The truck body's joints: an item's end callback sees its target reached and may set a new value; skipping an item
    /// with a sub item calls it back once both are done; a reversed sequence with no parallel actions runs through.</summary>
    [Fact]
    public void JointItemsEndAndSkipThroughTheirCallbacks()
    {
        TrashmasterBehaviourControl body = Play(4).trashmaster;
        MoveLocalItem clamp = body.transform.Find("Clamp").GetComponent<MoveLocalItem>();
        float reached = -1;
        clamp.BeginAction(0, item => { reached = clamp.GetCurrentValue(); clamp.SetPercentValue(100); });
        EngineHost.Run(1.5f);
        Assert.Equal(0, reached);
        Assert.Equal(1, clamp.GetCurrentValue());
        int ended = 0;
        clamp.subJointItem.Add(new JointItemConfigure { item = body.transform.Find("Hit").GetComponent<MoveLocalItem>(), targetPercent = 100 });
        clamp.BeginAction(0, item => ended++);
        EngineHost.Run(0.2f);
        clamp.Skip();
        Assert.Equal(1, ended);
        body.repeatedlyHitCapClampSequence.ReverseSequence();
        body.repeatedlyHitCapClampSequence.BeginSequenceAction(() => ended++);
        Until(() => ended == 2, 3);
    }

    /// <summary>The truck body sets its clamp frame for the car it sits on; the clamp-frame menu gives the car its own entry.</summary>
    [Fact]
    public void ClampFrameConfigurationPerCar()
    {
        TrashmasterBehaviourControl body = Play(4, 0.1f).trashmaster;
        Near(new Vector3(0, 1, -1), body.clampFrameTransform.localPosition);
        body.clampFrameTransform.localPosition = new Vector3(1, 2, 3);
        body.ClampFrameConfigure();
        Assert.Equal(3, body.carClampFrameConfigureList.Count);
        body.AdjustClampFrameLocalPosition("car2");
        Near(new Vector3(0, 1, -1), body.clampFrameTransform.localPosition);
        body.AdjustClampFrameLocalPosition(Rule.userCar.GetComponent<Rigidbody>().name);
        Near(new Vector3(1, 2, 3), body.clampFrameTransform.localPosition);
    }
}
