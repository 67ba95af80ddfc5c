using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading screen and the ingame scene's scenery, minimap and counting text as the player's scenes hold them.</summary>
public class SceneryTests : LevelTest
{
    static void Near(Color expected, Color actual)
    {
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.05f, expected + " != " + actual);
    }

    /// <summary>The loading screen shows one of its tips and a fading-in tip text, runs its car with the load's progress and loads the target.</summary>
    [Fact]
    public void LoadingScreenShowsTipAndProgress()
    {
        Loading.LoadScene("Garage", "Loading");
        EngineHost.Run(1.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Loading screen = Find<Loading>();
        Assert.Single(screen.tips, t => t.activeSelf);
        ChangeText tip = Find<ChangeText>();
        Text text = tip.GetComponent<Text>();
        Assert.Contains(text.text, tip.strs);
        Assert.True(text.color.a < 0.5f);
        EngineHost.Run(0.6f);
        Assert.Equal(1, text.color.a, 2);
        RectTransform car = screen.carTrasnform;
        Assert.Equal(-400, car.localPosition.x);
        float furthest = -400;
        for (int i = 0; i < 100 && car; i++)
        {
            furthest = Mathf.Max(furthest, car.localPosition.x);
            EngineHost.Step();
        }
        Assert.True(furthest > -400);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    /// <summary>A counting text (the free-mode money) runs from its shown number to the target over changeTime, then ends once;
    /// a prefixed count goes on from the prefixed number.</summary>
    [Fact]
    public void CountingTextReachesTarget()
    {
        Load("ingame");
        Text text = GameObject.Find("FreeModeMoney").GetComponent<Text>();
        TextChangeAnimation anim = text.GetComponent<TextChangeAnimation>();
        int ended = 0;
        anim.ChangeNum(300, () => ended++);
        EngineHost.Run(0.5f);
        Assert.InRange(int.Parse(text.text), 100, 200);
        EngineHost.Run(0.6f);
        Assert.Equal("300", text.text);
        Assert.Equal(1, ended);
        anim.speed = 100;
        anim.isSpeedIncrease = true;
        anim.ChangeNum(50);
        EngineHost.Run(1);
        Assert.Equal("50", text.text);
        anim.ChangeNum("$", 100);
        EngineHost.Run(1);
        anim.ChangeNum("$", 200);
        EngineHost.Run(1);
        Assert.Equal("$200", text.text);
    }

    /// <summary>The frame animation shows one frame at a time, in order, looping.</summary>
    [Fact]
    public void FrameAnimationCyclesFrames()
    {
        Load("ingame");
        FrameImageAnimation anim = Find<FrameImageAnimation>();
        int Shown() => anim.frames.FindIndex(f => f.localScale.x == 1);
        Assert.Equal(0, Shown());
        Assert.Single(anim.frames, f => f.localScale.x == 1);
        EngineHost.Run(0.5f);
        Assert.Equal(1, Shown());
        EngineHost.Run(1);
        Assert.Equal(0, Shown());
    }

    /// <summary>The Garage's settings button shows its active or inactive sprite.</summary>
    [Fact]
    public void SpriteSwitch()
    {
        Load("Garage");
        ClickChangeSprite sw = GameObject.Find("SettingButton").GetComponent<ClickChangeSprite>();
        Image image = sw.GetComponent<Image>();
        sw.ChangeState(true);
        Assert.Equal("SettingOn", image.sprite.name);
        sw.ChangeState(false);
        Assert.Equal("SettingOff", image.sprite.name);
        sw.ActivateState();
        Assert.Equal("SettingOn", image.sprite.name);
    }

    /// <summary>The dancer sent walking goes from point to point and leaves at the last one.</summary>
    [Fact]
    public void DancerWalksPointsAndLeaves()
    {
        Load("ingame");
        DancePeople dancer = Find<DancePeople>();
        dancer.WalkToTarget(dancer.walkPoints);
        Assert.Equal(2, dancer.transform.position.z, 2);
        EngineHost.Run(1);
        Assert.True(dancer.gameObject.activeSelf);
        Assert.Equal(1, dancer.nowPoint);
        EngineHost.Run(5);
        Assert.False(dancer.gameObject.activeSelf);
        Assert.False(dancer.walkToTarget);
    }

    /// <summary>The colour door steps red, green, yellow (darkened) every 0.3 s; the light goes red, green, blue and back.</summary>
    [Fact]
    public void DoorsAndLightsChangeColour()
    {
        Load("ingame");
        Renderer door = Find<ColorDoor>().GetComponent<Renderer>();
        Light light = Find<LightChange>().GetComponent<Light>();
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

    /// <summary>The minimap draws each of the level's points at its x/z, hides a guide view's dot with it, and the truck's marker follows the truck back to level 1's mark.</summary>
    [Fact]
    public void MiniMapTracksPoints()
    {
        Play(1);
        EngineHost.Click();
        EngineHost.Step(2);
        EngineHost.Run(1);
        Assert.Equal(new Vector3(3, 10, 0), Part("Bin").GetComponent<MiniMapPoint>().inMiniMapUI.rectTransform.localPosition);
        Assert.False(Part("GuideDump/view").GetComponent<MiniMapPoint>().inMiniMapUI.gameObject.activeSelf);
        MiniMapPointTrack marker = Find<MiniMapPointTrack>();
        Assert.Same(Rule.userCar.GetComponent<MiniMapPoint>(), marker.targetMiniMapPoint);
        Assert.Equal(-3, marker.currentTransform.position.y, 2);
    }

    /// <summary>The car-park corrector moves the park to the fixed place of the nearer rubbish site.</summary>
    [Fact]
    public void CarParkCorrectorPicksNearerSite()
    {
        Load("ingame");
        Assert.Equal(292.47f, Find<AutoReviseCarPark>().transform.position.x, 2);
    }
}
