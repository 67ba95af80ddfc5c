using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : LevelTest
{
    static CarParkGameRule StartFreeMode()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Load("ingame");
        EngineHost.Run(5);
        return CarParkGameRule.single;
    }

    /// <summary>J41: each mission played through its level pays the level's free-mode reward, counts it up and loads
    /// another random level, its chain started; no time-out.</summary>
    [Fact]
    public void MissionsPayAndLoadRandomLevels()
    {
        CarParkGameRule rule = StartFreeMode();
        Assert.Equal("FreeMode(Clone)", rule.levelTrashcanCreator.name);
        for (int mission = 1; mission <= 2; mission++)
        {
            TrashcanCreator level = rule.levelTrashcanCreator;
            PlayLevel();
            EngineHost.Run(1);
            Assert.Equal(1000 + mission * 100, Money);
            Assert.False(level);
            Assert.Matches(@"^Level([4-9]|1\d)\(Clone\)$", rule.levelTrashcanCreator.name);
        }
        Text hint = Find<FreeModHit>().hitText;
        Assert.Equal("mission complete  +100!", hint.text);
        EngineHost.Run(2);
        Assert.False(hint.enabled);
        Assert.Equal("200", GameObject.Find("FreeModeMoney").GetComponent<Text>().text);
        Assert.NotEqual(GameState.fail, rule.gameState);
        Assert.DoesNotContain("Time Out!", Log);
        Assert.DoesNotContain("Error", Log);
    }

    /// <summary>Free mode's first level asks for the dump again after an empty one, so its bin can still be dumped and paid.</summary>
    [Fact]
    public void FirstLevelAsksForTheDumpAgain()
    {
        StartFreeMode();
        Dump();
        Collect();
        Dump();
        EngineHost.Run(1);
        Assert.Equal(1100, Money);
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
        int money = Money;
        EngineHost.Trigger(cube, point, true);
        EngineHost.Trigger(cube, point, true);
        Assert.Equal(money + 200, Money);
        Assert.False(point.activeSelf);
        Assert.Contains(point, pool.points);
        EngineHost.Trigger(cube, pool.usingPoins[0], true);
        Assert.Equal(money + 400, Money);
        Assert.Single(pool.usingPoins);
        Assert.True(pool.usingPoins[0].activeSelf);
        rule.OpenResultPanel();
        EngineHost.Run(2);
        Assert.Equal("400", rule.uiCtrl.resultText.text);
        Assert.DoesNotContain("Error", Log);
    }
}
