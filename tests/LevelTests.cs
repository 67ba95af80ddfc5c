using System;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>Plays a level of the ingame scene: loads it, drives the truck's "ParkCube" into the level's parts.</summary>
public abstract class LevelTest : GameTest
{
    protected static CarParkGameRule Rule => CarParkGameRule.single;
    protected static GDEUserDataData User => Main.Sington().GetUserData();
    protected static GameObject Cube => Rule.userCar.transform.Find("ParkCube").gameObject;
    protected static int Money => User.money;

    protected static CarParkGameRule Play(int level, float seconds = 6)
    {
        User.nowlevel = level;
        Load("ingame");
        EngineHost.Run(seconds);
        return Rule;
    }

    protected static GameObject Part(string name) => Rule.levelTrashcanCreator.transform.Find(name).gameObject;

    protected static void Enter(string name, bool enter = true) => EngineHost.Trigger(Cube, Part(name), enter);

    protected static void Until(Func<bool> done, float max = 20)
    {
        for (float t = 0; t < max && !done(); t += 0.1f)
        {
            EngineHost.Run(0.1f);
        }
        Assert.True(done());
    }

    protected static bool Shown(Component c) => c.gameObject.activeSelf;

    protected static void Collect(string bin = "Bin")
    {
        Enter(bin);
        Rule.CollectTrashButtonClick();
        Until(() => Shown(Rule.uiCtrl.arcShapeActionButton));
        Rule.ArcShapeActionButtonClick();
        Until(() => !Rule.trashmaster.inActionState);
    }

    // Dumps at the dump step the level asks for, through the clear button it shows.
    protected static void Dump()
    {
        Enter("GuideBin");
        Enter("GuideDump");
        Assert.True(Shown(Rule.uiCtrl.clearTrashButton));
        Rule.ClearTrashButtonClick();
        Until(() => !Rule.trashmaster.inActionState);
    }

    // Plays the loaded level as it asks: a car park is parked in, then left through its door; else each bin is
    // collected, dumping when the truck is full and after the last bin.
    protected static void PlayLevel()
    {
        if (Rule.levelTrashcanCreator.transform.Find("Park"))
        {
            Enter("Park/ParkArea/ParkCenter");
            EngineHost.Run(2.5f);
            Enter("Door");
            return;
        }
        TrashcanControl[] bins = Rule.levelTrashcanCreator.gameObject.GetComponentsInChildren<TrashcanControl>();
        for (int i = 0; i < bins.Length; i++)
        {
            Collect(bins[i].name);
            if (i == bins.Length - 1 || Rule.GetNowCarFullCapacity())
            {
                Dump();
            }
        }
    }

    // Wins level 5, a car park (played again with the win panel's retry after a win): parks, then leaves through the
    // door with the given time left; returns the coins paid.
    protected static int WinCarPark(float time)
    {
        int before = Money;
        if (Rule && Rule.hasWin)
        {
            Rule.OnReset();
            EngineHost.Run(10);
        }
        else
        {
            Play(5);
        }
        Enter("Park/ParkArea/ParkCenter");
        EngineHost.Run(2.5f);
        Rule.time = time;
        Enter("Door");
        Assert.Equal(0, Time.timeScale);
        EngineHost.Run(2.1f);
        return Money - before;
    }
}

public class LevelTests : LevelTest
{
    /// <summary>J26: truck at the start node, countdown from the level's data, mission started after its delay.</summary>
    [Fact]
    public void LevelStartsFromItsDataAndStartNode()
    {
        User.nowlevel = 4;
        Load("ingame");
        CarParkGameRule rule = Rule;
        Transform start = Part("Start").transform;
        Assert.Equal(start.position, rule.userCar.transform.position);
        Assert.Equal("ContainerPosition", rule.trashmasterAnimator.trashmaster.transform.parent.name);
        Assert.Equal("01:30", rule.uiCtrl.bestTime.text);
        EngineHost.Run(3.9f);
        Assert.Equal("02:56", rule.uiCtrl.gameTimeText.text);
        Assert.False(Part("GuideBin").GetComponent<GuidePointNode>().isActive);
        EngineHost.Run(0.2f);
        Assert.True(Part("GuideBin").GetComponent<GuidePointNode>().isActive);
        EngineHost.Run(1);
        Assert.True(rule.trashmaster.isOpenCapClampState);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J28: a guide point completes only while active and only for "ParkCube", then starts the next.</summary>
    [Fact]
    public void GuidePointsCompleteInOrder()
    {
        Play(4);
        GuidePointNode bin = Part("GuideBin").GetComponent<GuidePointNode>(), dump = Part("GuideDump").GetComponent<GuidePointNode>();
        Enter("GuideDump");
        Assert.False(Shown(Rule.uiCtrl.clearTrashButton));
        EngineHost.Trigger(Part("Bin"), bin.gameObject, true);
        Assert.True(bin.isActive);
        Enter("GuideBin");
        Assert.False(bin.isActive || bin.view.activeSelf);
        Assert.True(dump.isActive && dump.view.activeSelf);
        Enter("GuideDump");
        Assert.True(dump.isActive);
        Assert.True(Shown(Rule.uiCtrl.clearTrashButton));
    }

    /// <summary>J28: level 5's car park completes after its hold time clear of the sides; its door, shut until then, opens for the truck only and the success step wins.</summary>
    [Fact]
    public void CarParkThenDoorWins()
    {
        Play(5);
        GameObject door = Part("Door"), gate = Part("Door/Gate");
        Enter("Door");
        Assert.False(gate.activeSelf);
        ParkArea area = Part("Park/ParkArea").GetComponent<ParkArea>();
        Assert.True(area.gameObject.activeSelf);
        Enter("Park/ParkArea/ParkCenter");
        EngineHost.Run(1);
        Assert.NotNull(Find<ParkInfo>());
        Enter("Park/ParkArea/ParkSide3");
        EngineHost.Step(2);
        Assert.Equal(0, area.progress);
        Enter("Park/ParkArea/ParkSide3", false);
        EngineHost.Run(1.5f);
        Assert.False(area.succeed);
        EngineHost.Run(0.6f);
        Assert.True(area.succeed);
        Assert.Equal("Camera2", Rule.followCamera.cameraName);
        Assert.False(Rule.userCar.canControl);
        Assert.False(area.gameObject.activeSelf);
        EngineHost.Trigger(GameObject.Find("RideCar"), door, true);
        Assert.False(gate.activeSelf || Rule.hasWin);
        Enter("Door");
        Assert.True(gate.activeSelf);
        Assert.False(Part("Door/view").activeSelf);
        Assert.True(Rule.hasWin);
    }

    /// <summary>J34: stars against the thresholds; coins only for stars above the best, the time bonus on every win; next level unlocked; the end buttons after the rating.</summary>
    [Fact]
    public void WinPaysNewStarsAndTheTimeBonus()
    {
        Assert.Equal(30, WinCarPark(30));
        Assert.Equal(0, Main.Sington().GetNowLevelData(5).nowStars);
        Assert.Equal(50 + 45, WinCarPark(45.9f));
        Assert.Equal(50 + 90, WinCarPark(90));
        Assert.Equal(50 + 120, WinCarPark(120));
        Assert.Equal(75, WinCarPark(75));
        Assert.True(Rule.uiCtrl.win.activeSelf);
        Assert.Equal("75", Rule.uiCtrl.totalBonus.text);
        EngineHost.Run(3);
        Assert.True(Rule.uiCtrl.win.transform.Find("winOverButton").gameObject.activeSelf);
        Restart();
        Assert.Equal(3, Main.Sington().GetNowLevelData(5).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(6).isunlcok);
        Assert.Equal(1000 + 30 + 95 + 140 + 170 + 75, Money);
    }

    /// <summary>J04: after a win the free-mode tip shows only once the stars reach the unlock number (9).</summary>
    [Fact]
    public void FreeModeTipShowsOnceStarsReachTheUnlockNumber()
    {
        foreach (bool reached in new[] { false, true })
        {
            WinCarPark(120);
            EngineHost.Run(0.4f);
            Assert.Equal(reached, Rule.uiCtrl.win.transform.Find("FreemodeTip").gameObject.activeSelf);
            Main.Sington().GetNowLevelData(1).nowStars = Main.Sington().GetNowLevelData(2).nowStars = 3;
        }
    }

    /// <summary>J35: the end panels' buttons load their scenes with time running again.</summary>
    [Theory]
    [InlineData("OnMenu", "Cover")]
    [InlineData("OnReset", "ingame")]
    [InlineData("OnGarage", "Garage")]
    [InlineData("OnLevelSelect", "LevelSelect")]
    public void EndPanelButtonsLoadTheirScenes(string button, string scene)
    {
        Play(4, 0.1f).ShowPause();
        typeof(CarParkGameRule).GetMethod(button).Invoke(Rule, null);
        EngineHost.Run(4);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>J35: next level saves the next number and opens the garage; after the last level it goes to the title.</summary>
    [Fact]
    public void NextLevelGoesToTheGarageOrAfterTheLastToTheTitle()
    {
        Play(4, 0.1f).OnNextLevel();
        EngineHost.Run(4);
        Assert.Equal("Garage", Application.loadedLevelName);
        Restart();
        Assert.Equal(5, User.nowlevel);
        Play(60, 0.1f).OnNextLevel();
        EngineHost.Run(4);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(60, User.nowlevel);
    }

    /// <summary>J36: the countdown stops while paused or while the truck works, and at zero the level fails.</summary>
    [Fact]
    public void TimeOutFailsTheLevel()
    {
        CarParkGameRule rule = Play(4, 4.5f);
        rule.ShowPause();
        float left = rule.time;
        EngineHost.Run(2);
        Assert.Equal(left, rule.time);
        rule.HidePause();
        Enter("Bin");
        rule.CollectTrashButtonClick();
        EngineHost.Step();
        left = rule.time;
        EngineHost.Run(2);
        Assert.Equal(left, rule.time);
        Until(() => Shown(rule.uiCtrl.arcShapeActionButton));
        rule.ArcShapeActionButtonClick();
        Until(() => !rule.trashmaster.inActionState);
        rule.time = 0.5f;
        EngineHost.Run(0.6f);
        Assert.True(rule.isFail);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        Assert.False(rule.uiCtrl.fail.activeSelf);
        EngineHost.Run(1);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal(GameState.fail, rule.gameState);
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>J37: the death zone of every level (here free mode's first) kills on the truck's entry or exit, and ignores other colliders.</summary>
    [Fact]
    public void DeathZoneEndsTheLevel()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        CarParkGameRule rule = Play(1, 0.1f);
        Assert.Equal("FreeMode(Clone)", rule.levelTrashcanCreator.name);
        GameObject zone = Part("DeadZone");
        EngineHost.Trigger(Part("Bin"), zone, true);
        Assert.False(rule.isFail);
        EngineHost.Trigger(Cube, zone, false);
        Assert.True(rule.isFail);
        Assert.Equal("Game Over!", rule.uiCtrl.infoText.text);
        EngineHost.Run(1.1f);
        Assert.True(rule.uiCtrl.fail.activeSelf);
    }

    /// <summary>J38: pause and resume; refused without control, after a win, and when already paused.</summary>
    [Fact]
    public void PauseAndResume()
    {
        CarParkGameRule rule = Play(4, 0.1f);
        rule.userCar.canControl = false;
        rule.uiCtrl.OnPauseButtonClick();
        Assert.False(rule.uiCtrl.pause.activeSelf);
        rule.userCar.canControl = true;
        rule.uiCtrl.OnPauseButtonClick();
        Assert.Equal(GameState.pause, rule.gameState);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(CnControls.DpadInputHelper.InputEnabled);
        rule.HidePause();
        Assert.Equal(1, Time.timeScale);
        Assert.True(CnControls.DpadInputHelper.InputEnabled);
        EngineHost.Run(1.1f);
        Assert.False(rule.uiCtrl.pause.activeSelf);
        TimeManager.scale = 0.5f;
        rule.gameState = GameState.pause;
        rule.ShowPause();
        Assert.Equal(0.5f, Time.timeScale);
        rule.gameState = GameState.runing;
        rule.hasWin = true;
        rule.ShowPause();
        Assert.Equal(0.5f, Time.timeScale);
    }

    /// <summary>J39: the skip-level button shows while the next level is locked; a watched ad unlocks it and moves on.</summary>
    [Fact]
    public void WatchedAdSkipsTheLevel()
    {
        CarParkGameRule rule = Play(4, 0.1f);
        rule.ShowPause();
        Assert.True(SkipButton(rule.uiCtrl.pause));
        rule.uiCtrl.pause.GetComponentInChildren<WatchADsGetRewardNoWait>().OnWatchVideo();
        EngineHost.Run(4);
        Assert.Equal("Garage", Application.loadedLevelName);
        Restart();
        Assert.True(Main.Sington().GetNowLevelData(5).isunlcok);
        Assert.Equal(5, User.nowlevel);
        Play(4, 0.1f).ShowPause();
        Assert.Equal("the button watchAdButton is hidden", Assert.Throws<Exception>(() => Program.Run("call WatchADsGetRewardNoWait OnWatchVideo".Split(' '))).Message);
        Rule.HidePause();
        Rule.CarDead();
        EngineHost.Run(1.1f);
        Assert.False(SkipButton(Rule.uiCtrl.fail));
    }

    static bool SkipButton(GameObject panel) => panel.transform.Find("WatchAdSkipLevelButton").gameObject.activeSelf;

    /// <summary>J40: level 1 backs the truck to its mark, then its tips pause the game until tapped after a second.</summary>
    [Fact]
    public void FirstLevelTipsPauseUntilTapped()
    {
        CarParkGameRule rule = Play(1);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Tip>());
        Assert.Equal(0, Time.timeScale);
        EngineHost.Click();
        EngineHost.Step(2);
        Assert.Null(Find<Tip>());
        EngineHost.Run(1);
        Assert.Equal(Part("TargetbackwardPoint").transform.position, rule.userCar.transform.position);
        Assert.True(rule.userCar.canControl);
        Assert.NotNull(Find<Tip>());
        EngineHost.Click();
        EngineHost.Step(2);
        Assert.NotNull(Find<Tip>());
        EngineHost.Run(1);
        EngineHost.Click();
        EngineHost.Step(2);
        Assert.Null(Find<Tip>());
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>J40: level 2's tutorial step shows once, pausing until finished; then its tip step waits for a tap before the guide point.
    /// A tutorial that a finish callback shows stays paused and is the one the next finish ends.</summary>
    [Fact]
    public void TutorialShowsOnceAndTipWaitsForATap()
    {
        Play(2);
        TipNode tip = Part("TipStep").GetComponent<TipNode>();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Part("TutorialStep").GetComponent<TutorialNode>().isActive);
        Find<InGameTutorial>().OnFinishTutorial();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("InGameTutorialParking"));
        Assert.True(tip.isActive);
        EngineHost.Run(1.1f);
        Assert.True(tip.tip.activeSelf);
        Assert.Equal(0, Time.timeScale);
        EngineHost.Click();
        EngineHost.Step();
        Assert.True(tip.isActive);
        EngineHost.Run(1);
        EngineHost.Click();
        EngineHost.Step();
        Assert.False(tip.tip.activeSelf);
        Assert.True(Part("GuideBin").GetComponent<GuidePointNode>().isActive);
        Assert.Equal(1, Time.timeScale);
        Restart();
        Play(2);
        Assert.True(Part("TipStep").GetComponent<TipNode>().isActive);
        Assert.Equal(InGameTutorial.TutorialTarget.None, Find<InGameTutorial>().currentTutorial);
        InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.Parking, () => InGameTutorial.ShowTutorial(InGameTutorial.TutorialTarget.Parking));
        Find<InGameTutorial>().OnFinishTutorial();
        Assert.Equal(0, Time.timeScale);
        Find<InGameTutorial>().OnFinishTutorial();
        Assert.Equal(1, Time.timeScale);
    }
}
