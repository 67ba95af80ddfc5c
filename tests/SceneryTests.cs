using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : GameTest
{
    static T Add<T>(string name, float x = 0, float z = 0) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0, z);
        return go.AddComponent<T>();
    }

    static void Near(Color expected, Color actual)
    {
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.05f, expected + " != " + actual);
    }

    /// <summary>The loading screen shows one of its tips and loads the target; timed, its car runs the progress to the end first.</summary>
    [Fact]
    public void LoadingScreenShowsTipAndProgress()
    {
        Loading.LoadScene("Garage", "Loading");
        EngineHost.Run(1.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Single(Find<Loading>().tips, t => t.activeSelf);
        EngineHost.Run(1.5f);
        Assert.Equal("Garage", Application.loadedLevelName);

        GameObject screen = new GameObject("Timed");
        screen.SetActive(false);
        Loading timed = screen.AddComponent<Loading>();
        timed.tips = new[] { new GameObject("T1"), new GameObject("T2") };
        timed.carTrasnform = new GameObject("Car").AddComponent<RectTransform>();
        timed.carEndPosition = new Vector3(100, 0, 0);
        timed.keepTime = 2;
        timed.isAsync = false;
        Loading.loadName = "Cover";
        screen.SetActive(true);
        EngineHost.Run(1);
        Assert.Equal(0.5f, timed.value, 1);
        Assert.Equal(50, timed.carTrasnform.localPosition.x, 0);
        EngineHost.Run(2);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    /// <summary>A counting text runs from its shown number to the target over changeTime, then ends once.</summary>
    [Fact]
    public void CountingTextReachesTarget()
    {
        Text text = Add<Text>("Coins");
        text.text = "100";
        TextChangeAnimation anim = text.gameObject.AddComponent<TextChangeAnimation>();
        int ended = 0;
        EngineHost.Step();
        anim.ChangeNum(300, () => ended++);
        EngineHost.Run(0.5f);
        Assert.InRange(int.Parse(text.text), 150, 250);
        EngineHost.Run(0.6f);
        Assert.Equal("300", text.text);
        Assert.Equal(1, ended);
        anim.speed = 100;
        anim.isSpeedIncrease = true;
        anim.ChangeNum(50);
        EngineHost.Run(1);
        Assert.Equal("50", text.text);
    }

    /// <summary>A frame animation shows one frame at a time, in order, looping; with no frames it switches off.</summary>
    [Fact]
    public void FrameAnimationCyclesFrames()
    {
        FrameImageAnimation anim = Add<FrameImageAnimation>("Anim");
        anim.framesParent = anim.transform;
        for (int i = 0; i < 3; i++)
        {
            new GameObject("F" + i).transform.parent = anim.transform;
        }
        anim.GetFrames();
        anim.frameInterval = 0.1f;
        int Shown() => anim.frames.FindIndex(f => f.localScale.x == 1);
        EngineHost.Step();
        Assert.Equal(0, Shown());
        Assert.Single(anim.frames, f => f.localScale.x == 1);
        EngineHost.Run(0.1f);
        Assert.Equal(1, Shown());
        EngineHost.Run(0.2f);
        Assert.Equal(0, Shown());
        FrameImageAnimation empty = Add<FrameImageAnimation>("Empty");
        EngineHost.Step();
        Assert.False(empty.enabled);
    }

    /// <summary>A sprite switch shows the active or inactive sprite; a text switch cycles its strings.</summary>
    [Fact]
    public void SpriteAndTextSwitches()
    {
        Image image = Add<Image>("Button");
        image.gameObject.SetActive(false);
        ClickChangeSprite sw = image.gameObject.AddComponent<ClickChangeSprite>();
        image.gameObject.AddComponent<Button>();
        sw.ActivateSprite = new Sprite();
        sw.NoActivateSprite = new Sprite();
        image.gameObject.SetActive(true);
        sw.ChangeState(true);
        Assert.Same(sw.ActivateSprite, image.sprite);
        sw.ChangeState(false);
        Assert.Same(sw.NoActivateSprite, image.sprite);
        sw.ActivateState();
        Assert.Same(sw.ActivateSprite, image.sprite);

        Text text = Add<Text>("Tip");
        ChangeText change = text.gameObject.AddComponent<ChangeText>();
        change.strs = new[] { "a", "b", "c" };
        EngineHost.Step();
        string first = text.text;
        Assert.Contains(first, change.strs);
        Assert.True(text.color.a < 0.1f);
        EngineHost.Run(0.6f);
        Assert.Equal(1, text.color.a, 2);
        EngineHost.Run(1.5f);
        Assert.Equal(change.strs[(System.Array.IndexOf(change.strs, first) + 1) % 3], text.text);
    }

    /// <summary>A dancer sent walking goes from point to point and leaves at the last one.</summary>
    [Fact]
    public void DancerWalksPointsAndLeaves()
    {
        DancePeople dancer = Add<Animator>("Dancer", -5).gameObject.AddComponent<DancePeople>();
        EngineHost.Step();
        Transform[] points = { Add<Transform>("P0", 0).transform, Add<Transform>("P1", 0, 2).transform, Add<Transform>("P2", 0, 4).transform };
        dancer.WalkToTarget(points);
        Assert.Equal(0, dancer.transform.position.x, 2);
        EngineHost.Run(2);
        Assert.True(dancer.gameObject.activeSelf);
        Assert.True(dancer.nowPoint >= 1);
        EngineHost.Run(5);
        Assert.False(dancer.gameObject.activeSelf);
        Assert.False(dancer.walkToTarget);
    }

    /// <summary>A colour door steps red, green, yellow (darkened) every 0.3 s; a light goes red, green, blue and back.</summary>
    [Fact]
    public void DoorsAndLightsChangeColour()
    {
        Renderer door = Add<Renderer>("Door");
        door.gameObject.AddComponent<ColorDoor>();
        Light light = Add<Light>("Light");
        light.gameObject.AddComponent<LightChange>();
        EngineHost.Step();
        EngineHost.Run(0.3f);
        Near(Color.red * 0.5f, door.material.color);
        EngineHost.Run(0.3f);
        Near(Color.green * 0.5f, door.material.color);
        EngineHost.Run(0.3f);
        Near(Color.yellow * 0.5f, door.material.color);
        EngineHost.Run(0.1f);
        Near(Color.green, light.color);
        EngineHost.Run(0.2f);
        Near(Color.red * 0.5f, door.material.color);
        EngineHost.Run(0.3f);
        Near(Color.blue, light.color);
        EngineHost.Run(0.5f);
        Near(Color.green, light.color);
    }

    /// <summary>The minimap draws each point at its x/z, hides it with it, and the tracker follows the matching dot.</summary>
    [Fact]
    public void MiniMapTracksPoints()
    {
        MiniMap map = Add<MiniMap>("Map");
        map.mapScale = 2;
        MiniMapPoint bin = Add<MiniMapPoint>("Trashcan1", 3, 4);
        bin.type = MiniMapPoint.MiniPointType.Trashcan;
        Add<MiniMapPoint>("Player", 9, 9).type = MiniMapPoint.MiniPointType.Player;
        GameObject markerObject = new GameObject("Marker");
        MiniMapPointTrack track = markerObject.AddComponent<MiniMapPointTrack>();
        track.currentTransform = markerObject.AddComponent<Image>().rectTransform;
        track.targetMapType = MiniMapPoint.MiniPointType.Trashcan;
        track.keyWord = "Trash";
        track.alwayTrack = true;
        EngineHost.Step(2);
        Assert.Equal(2, map.points.Count);
        Assert.Equal(new Vector3(6, 8, 0), bin.inMiniMapUI.rectTransform.localPosition);
        Assert.Same(bin, track.targetMiniMapPoint);
        Assert.Equal(6, track.currentTransform.position.x, 2);
        bin.transform.position = new Vector3(1, 0, 1);
        EngineHost.Step(2);
        Assert.Equal(2, track.currentTransform.position.x, 2);
        bin.gameObject.SetActive(false);
        EngineHost.Step();
        Assert.False(bin.inMiniMapUI.gameObject.activeSelf);
        Object.Destroy(bin.gameObject);
        EngineHost.Step();
        Assert.Single(map.points);
    }

    /// <summary>A tracker that reads its dot once (alwayTrack off) finds it already placed on the level's minimap.</summary>
    [Fact]
    public void TrackerReadingOnceSitsAtItsPoint()
    {
        Load("ingame");
        Add<MiniMapPoint>("Trashcan1", 3, 4).type = MiniMapPoint.MiniPointType.Trashcan;
        RectTransform marker = new GameObject("Marker").AddComponent<Image>().rectTransform;
        MiniMapPointTrack track = marker.gameObject.AddComponent<MiniMapPointTrack>();
        track.currentTransform = marker;
        track.targetMapType = MiniMapPoint.MiniPointType.Trashcan;
        EngineHost.Step();
        Assert.Equal(4, marker.position.y, 2);
    }

    /// <summary>The car-park corrector moves the park to the fixed place of the nearer rubbish site.</summary>
    [Fact]
    public void CarParkCorrectorPicksNearerSite()
    {
        new GameObject("Rubbish_Ctiy").transform.position = new Vector3(-700, 0, 500);
        new GameObject("Rubbish_Country").transform.position = new Vector3(300, 0, -200);
        AutoReviseCarPark city = Add<AutoReviseCarPark>("Park1", -600, 400), country = Add<AutoReviseCarPark>("Park2", 200, 0);
        EngineHost.Step();
        Assert.Equal(-758.76f, city.transform.position.x, 2);
        Assert.Equal(292.47f, country.transform.position.x, 2);
    }
}
