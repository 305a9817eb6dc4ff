/*
 * Checks DataManager's daily refresh and its limits on stars, level and life. StartAfter begins a
 * fresh run, backdates the three stored day stamps, sets the saved values and only then lets 0.1 s
 * of frames pass, so the refresh sees them.
 */
using System;
using UnityEngine;
using Xunit;

public class DataManagerTests
{
    // the stored dates of the last life, sign-in and wheel refresh set that many days back, then DataManager starts
    static void StartAfter(int days, int life, int signDay, bool signed, int spins)
    {
        Host.Start(null);
        foreach (string key in new[] { "isCurDayLife", "isCurDaySign", "isCurDayDio" })
        {
            // Dates are stored as yyyy/MM/dd, so a shift of 0 days writes today's date and nothing
            // should change.
            PlayerPrefs.SetString(key, DateTime.Now.AddDays(-days).ToString("yyyy/MM/dd"));
        }
        DataManager.Instance.curLife = life;
        DataManager.Instance.curSignDay = signDay;
        DataManager.Instance.curSigned = signed;
        DataManager.Instance.curdioTime = spins;
        DataManager.Instance.curCoin = 70;
        Play.Run("wait 0.1");
    }

    [Fact]
    public void NewDayRefillsLifeMovesClaimedSignDayOnAndResetsSpins()
    {
        // One day later: life 10 is refilled to 60, claimed sign day 3 becomes an unclaimed day 4,
        // spins go to 2 and the 70 coins stay.
        StartAfter(1, 10, 3, true, 0);
        Assert.Equal(60, DataManager.Instance.curLife);
        Assert.Equal(4, DataManager.Instance.curSignDay);
        Assert.False(DataManager.Instance.curSigned);
        Assert.Equal(2, DataManager.Instance.curdioTime);
        Assert.Equal(70, DataManager.Instance.curCoin);
    }

    [Fact]
    public void NewDayKeepsLifeAbove60AndAnUnclaimedSignDay()
    {
        StartAfter(1, 80, 3, false, 1);
        Assert.Equal(80, DataManager.Instance.curLife);
        Assert.Equal(3, DataManager.Instance.curSignDay);
    }

    [Fact]
    public void SignDayGoesBackTo1AfterDay7()
    {
        // A claimed day 7 wraps to day 1, not day 8.
        StartAfter(1, 60, 7, true, 2);
        Assert.Equal(1, DataManager.Instance.curSignDay);
    }

    [Fact]
    public void SameDayChangesNothing()
    {
        StartAfter(0, 10, 3, true, 0);
        Assert.Equal(10, DataManager.Instance.curLife);
        Assert.Equal(3, DataManager.Instance.curSignDay);
        Assert.Equal(0, DataManager.Instance.curdioTime);
    }

    [Fact]
    public void StarsAreKeptWithin0To3()
    {
        Play.Menu();
        // 5 is cut to 3 and -1 raised to 0.
        DataManager.Instance.saveCurlvlStar(1, 5);
        DataManager.Instance.saveCurlvlStar(2, -1);
        Assert.Equal(3, DataManager.Instance.GetcurlvlStar(1));
        Assert.Equal(0, DataManager.Instance.GetcurlvlStar(2));
    }

    [Fact]
    public void LevelOnlyRises()
    {
        Play.Menu();
        DataManager.Instance.UpdateCurLvl(3);
        DataManager.Instance.UpdateCurLvl(2);
        Assert.Equal(3, DataManager.Instance.curLvl);
    }

    [Fact]
    public void SixLifeIsEnoughForOneLevel()
    {
        Play.Menu();
        // A level costs 6 life: 6 is enough, and useLife leaves 0, which is not.
        DataManager.Instance.curLife = 6;
        Assert.True(DataManager.Instance.isHasLife);
        DataManager.Instance.useLife();
        Assert.Equal(0, DataManager.Instance.curLife);
        Assert.False(DataManager.Instance.isHasLife);
    }
}
