using ExtensityMethodLibrary;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : LevelTest
{
    static GDEUserDataData Data => Main.Sington().GetUserData();

    static CarParkGameRule StartFreeMode()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Load("ingame");
        EngineHost.Run(5);
        return CarParkGameRule.single;
    }

    static void CompleteMission()
    {
        NotificationCenter.DefaultCenter.PostNotification(null, "MissionComplete");
        EngineHost.Run(2);
    }

    /// <summary>Each completed mission pays the level's free-mode reward, counts it up and loads another random level; no time-out.</summary>
    [Fact]
    public void MissionsPayAndLoadRandomLevels()
    {
        CarParkGameRule rule = StartFreeMode();
        Assert.Equal("FreeMode(Clone)", rule.levelTrashcanCreator.name);
        CompleteMission();
        Assert.Equal(1100, Data.money);
        TrashcanCreator first = rule.levelTrashcanCreator;
        Assert.Matches(@"^Level([4-9]|1\d)\(Clone\)$", first.name);
        Assert.Null(GameObject.Find("FreeMode(Clone)"));
        int money = Data.money;
        CompleteMission();
        Assert.Equal(money + 100, Data.money);
        Assert.False(first);
        Assert.Matches(@"^Level([4-9]|1\d)\(Clone\)$", rule.levelTrashcanCreator.name);
        Text hint = Find<FreeModHit>().hitText;
        Assert.Equal("mission complete  +100!", hint.text);
        Assert.Equal((money + 100 - 1000).ToString(), GameObject.Find("FreeModeMoney").GetComponent<Text>().text);
        EngineHost.Run(2);
        Assert.False(hint.enabled);
        EngineHost.Run(5);
        Assert.NotEqual(GameState.fail, rule.gameState);
        Assert.DoesNotContain("Time Out!", Log);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>J41: each new level's mission chain starts where the truck stands, so the second and third missions pay when played.</summary>
    [Fact]
    public void LaterMissionsArePlayable()
    {
        StartFreeMode();
        for (int mission = 1; mission <= 3; mission++)
        {
            int money = Money;
            Rule.userCar.transform.position = new Vector3(7, 0, 7);
            Collect();
            Enter("GuideBin");
            Enter("GuideDump");
            Assert.True(Shown(Rule.uiCtrl.clearTrashButton));
            Dump();
            Assert.Equal(money + 100, Money);
            Assert.Equal(7, Rule.userCar.transform.position.z, 2);
        }
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>A cash point pays once when the truck drives in and goes back to the pool; the result panel shows the cash taken.</summary>
    [Fact]
    public void CashPickupsPayAndShowInResult()
    {
        CarParkGameRule rule = StartFreeMode();
        FreeModeRandomPoint pool = Find<FreeModeRandomPoint>();
        Assert.Equal(2, pool.usingPoins.Count);
        GameObject cube = GameObject.Find("ParkCube");
        GameObject point = pool.usingPoins[0];
        int money = Data.money;
        EngineHost.Trigger(cube, point, true);
        EngineHost.Trigger(cube, point, true);
        Assert.Equal(money + 200, Data.money);
        Assert.False(point.activeSelf);
        Assert.Contains(point, pool.points);
        EngineHost.Trigger(cube, pool.usingPoins[0], true);
        Assert.Equal(money + 400, Data.money);
        Assert.Single(pool.usingPoins);
        Assert.True(pool.usingPoins[0].activeSelf);
        rule.OpenResultPanel();
        EngineHost.Run(2);
        Assert.Equal("400", rule.uiCtrl.resultText.text);
        Assert.DoesNotContain("Error", Log);
    }
}
