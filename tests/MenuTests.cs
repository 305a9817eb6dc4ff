/*
 * Exercises start-up and the menu end to end through Play. Each test starts the host, drives it
 * with typed commands such as wait, click, send and press, then checks the active scene, named
 * scene objects, DataManager's counters, the newest tip and the captured console output. After
 * Play.Menu the sign-in shop is showing, so tests that need another popup first click
 * HideSignShop. Spin and LevelNumbers are shared helpers for the wheel and level-select checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartUpLoadsMainAfterItsDelayKeepingTheManagersAndMusic()
    {
        // With no channel, the game is still on Loading at 0.9 s and on Main at 1.1 s, so the
        // switch falls between them; Play.Menu waits the same 1.1 s.
        Host.Start(null);
        Play.Run("wait 0.9");
        Assert.Equal("Loading", Play.Scene);
        Play.Run("wait 0.2");
        Assert.Equal("Main", Play.Scene);
        // The managers made during Loading must survive the switch to Main, while OnScenceLoad
        // must not.
        Assert.True(Play.Find("DataManager") && Play.Find("SDKManager"));
        AudioSource music = Play.Find("SoundManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.False(music.mute);
        Assert.False(Play.Find("OnScenceLoad"));
    }

    [Fact]
    public void ProgressIsKeptInThePrefsFileBetweenRuns()
    {
        // A temp file is passed to Host.Start as the prefs store, and starting again on the same
        // file stands for a second run of the game.
        string file = System.IO.Path.GetTempFileName();
        Host.Start(null, file);
        Play.Run("wait 1.1", "click Claimed");
        Host.Start(null, file);
        Play.Run("wait 1.1");
        // Deleted before the asserts, so a failing assert does not leave the file behind.
        System.IO.File.Delete(file);
        // The 100 coins claimed in the first run are read back, and the sign shop stays hidden
        // because the day is already claimed.
        Assert.Equal(100, DataManager.Instance.curCoin);
        Assert.False(Play.Find("SignShop"));
    }

    [Fact]
    public void SignInGivesTheDaysCoinsOnceADay()
    {
        // No channel means ad rewards arrive at once, so Claimed pays out directly.
        Play.Menu();
        Assert.True(Play.Find("SignShop"));
        Play.Run("click Claimed");
        Assert.Equal(100, DataManager.Instance.curCoin);
        Assert.Equal("成功领取100金币", Play.Tip());
        // A shown Mask marks a claimed day; only Day1 has one after the first claim.
        Assert.True(Play.Find("Day1").transform.Find("Mask").gameObject.activeSelf);
        Assert.False(Play.Find("Day2").transform.Find("Mask").gameObject.activeSelf);

        // A second later both claim buttons are refused with the already-claimed tip, and coins
        // stay at 100.
        Play.Run("wait 1", "click Claimed", "click ClaimedDoubleByad");
        Assert.Equal("今天已领取过，明天再来吧。", Play.Tip());
        Assert.Equal(100, DataManager.Instance.curCoin);
    }

    [Fact]
    public void SignInByAdGivesTwiceOnlyWhenTheAdIsWatched()
    {
        // On oppo, the ad button only requests an ad; nothing is paid until SDKManager receives
        // onAdClick 101. Day 3 then pays 400, twice its base of 200.
        Play.Menu("oppo");
        DataManager.Instance.curSignDay = 3;
        Play.Run("click ClaimedDoubleByad");
        Assert.Equal(0, DataManager.Instance.curCoin);
        Play.Run("send SDKManager onAdClick 101");
        Assert.Equal(400, DataManager.Instance.curCoin);
        Assert.True(Play.Find("Day3").transform.Find("Mask").gameObject.activeSelf);
        Assert.True(DataManager.Instance.curSigned);
    }

    // a spin: the wheel turns 4 s, then the slot it stops on gives what the tip says
    static void Spin(string button)
    {
        // Snapshot before the spin, so the checks compare gains and not totals.
        int coins = DataManager.Instance.curCoin, life = DataManager.Instance.curLife;
        Play.Run("click " + button, "wait 2");
        // Two seconds into the spin the free button is either gone or not clickable, so a second
        // spin cannot start mid-turn.
        Assert.False(Play.Find("freeButton") && Play.Find("freeButton").GetComponent<Button>().interactable);
        Play.Run("wait 2.1");
        string tip = Play.Tip();
        // The slot comes from the final z angle in 60-degree steps. For example, 178° gives 2.97,
        // which rounds to 3, slot 3, 50 coins. 350° gives 5.83, which rounds to 6, and % 6 folds
        // that back to slot 0, 60 life.
        int slot = (int)System.Math.Round(Play.Find("Dio").transform.eulerAngles.z / 60) % 6;
        // Each slot gives either coins or life, never both, which is what the tip check below
        // relies on.
        int[] coinsBySlot = { 0, 600, 0, 50, 0, 200 }, lifeBySlot = { 60, 0, 120, 0, 6, 0 };
        Assert.Equal(coins + coinsBySlot[slot], DataManager.Instance.curCoin);
        Assert.Equal(life + lifeBySlot[slot], DataManager.Instance.curLife);
        Assert.Equal("获得" + (coinsBySlot[slot] > 0 ? coinsBySlot[slot] + "金币" : lifeBySlot[slot] + "体力"), tip);
    }

    [Fact]
    public void WheelSpinsUseTheFreeSpinsThenTheAd()
    {
        Play.Menu();
        Play.Run("click HideSignShop", "click ShowPopDio", "wait 0.05");
        // Two free spins a day at the start, with the count shown in red.
        Assert.Equal("今日免费次数:<color=#FF0000>2</color>次", Play.Text("freeTime"));
        Assert.StartsWith("恢复时间：", Play.Text("nextFullTime"));
        Spin("freeButton");
        // Each free spin takes one from curdioTime. At 0 the free button is removed and adButton
        // appears. With no channel, the ad spin pays at once and leaves the count at 0.
        Assert.Equal(1, DataManager.Instance.curdioTime);
        Assert.True(Play.Find("freeButton"));
        Spin("freeButton");
        Assert.Equal(0, DataManager.Instance.curdioTime);
        Assert.False(Play.Find("freeButton"));
        Assert.True(Play.Find("adButton"));
        Spin("adButton");
        Assert.Equal(0, DataManager.Instance.curdioTime);
    }

    /// <summary>
    /// Reads the labels of the ten level buttons on the page being shown.
    /// </summary>
    static string[] LevelNumbers()
    {
        string[] numbers = new string[10];
        for (int i = 0; i < 10; i++)
        {
            numbers[i] = Play.Text("Level" + (i + 1));
        }
        return numbers;
    }

    [Fact]
    public void LevelSelectPagesLocksAndStars()
    {
        Play.Menu();
        // Level 12 is reached and level 11 has 2 stars. Page 2 should therefore show level 11 with
        // star2, level 12 unlocked and level 13 locked, while level 10 on page 1 has no star.
        DataManager.Instance.curLvl = 12;
        DataManager.Instance.saveCurlvlStar(11, 2);
        Play.Run("click HideSignShop", "click ShowPopLevelSlect", "wait 0.05");
        Assert.Equal("01", LevelNumbers()[0]);
        Assert.Equal("10", LevelNumbers()[9]);
        // The first page has no left button, and page 2 has no right button.
        Assert.False(Play.Find("leftBtn"));
        Assert.True(Play.Find("rightBtn"));
        Assert.False(Play.Find("Level10").transform.Find("Star").gameObject.activeSelf);

        Play.Run("click rightBtn", "wait 0.05");
        Assert.Equal("11", LevelNumbers()[0]);
        Assert.Equal("20", LevelNumbers()[9]);
        Assert.True(Play.Find("leftBtn"));
        Assert.False(Play.Find("rightBtn"));
        Assert.False(Play.Find("Level2").transform.Find("Lock").gameObject.activeSelf);
        Assert.True(Play.Find("Level3").transform.Find("Lock").gameObject.activeSelf);
        Image star = Play.Find("Level1").transform.Find("Star").GetComponent<Image>();
        Assert.True(star.gameObject.activeSelf);
        Assert.Equal("star2", star.overrideSprite.name);
    }

    [Fact]
    public void ALevelWithEnoughLifeUses6AndLoads()
    {
        Play.Menu();
        // Page 2's second button is level 12, so scene _12 loads and life drops from 60 to 54.
        Play.Run("click HideSignShop", "click ShowPopLevelSlect", "click rightBtn", "click Level2", "wait 0.05");
        Assert.Equal("_12", Play.Scene);
        Assert.Equal(54, DataManager.Instance.curLife);
    }

    [Fact]
    public void TooLittleLifeOpensTheLifeShop()
    {
        Play.Menu();
        // Set after Menu, so 5 is below the cost of 6. The game stays on Main, opens LifeShop and
        // leaves life untouched.
        DataManager.Instance.curLife = 5;
        Play.Run("click HideSignShop", "click ShowPopLevelSlect", "wait 0.05", "click Level1", "wait 0.05");
        Assert.Equal("Main", Play.Scene);
        Assert.Equal("体力不足", Play.Tip());
        Assert.True(Play.Find("LifeShop"));
        Assert.Equal(5, DataManager.Instance.curLife);
    }

    [Fact]
    public void ShopsGiveLifeAndCoinsByAd()
    {
        Play.Menu();
        // With no channel the ads pay at once: life goes from 60 to 120 and coins from 0 to 200.
        Play.Run("click ShowLifeShop", "click AddLifeByad");
        Assert.Equal(120, DataManager.Instance.curLife);
        Assert.Equal("获得60体力", Play.Tip());
        Play.Run("click HideLifeShop", "click ShowCoinShop", "click AddCoinByad");
        Assert.Equal(200, DataManager.Instance.curCoin);
        Assert.Equal("获得200金币", Play.Tip());
    }

    [Fact]
    public void MuteSilencesMusicAndEffectsAndIsKept()
    {
        Play.Menu();
        // Clicks print "Sound: CLICK" while sound is on. Once muted, no Sound line is printed and
        // musicKey is stored as 1.
        Assert.Contains("Sound: CLICK", Play.Output("click HideSignShop"));
        Play.Run("click audioMute");
        Assert.True(Play.Find("SoundManager").GetComponent<AudioSource>().mute);
        Assert.Equal("music_off", Play.Find("audioMute").GetComponent<Image>().sprite.name);
        Assert.DoesNotContain("Sound:", Play.Output("click ShowLifeShop"));
        Assert.Equal(1, PlayerPrefs.GetInt("musicKey", 0));
        Play.Run("click audioMute");
        Assert.False(Play.Find("SoundManager").GetComponent<AudioSource>().mute);
        Assert.Equal("music_on", Play.Find("audioMute").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AdbyDisAsksForAnAd()
    {
        Play.Menu("oppo");
        // On oppo, AdbyDis requests the native interstitial with id 1002.
        Assert.Contains("Android: UShowMultipleNativeInterstitialAd(1002)", Play.Output("click AdbyDis"));
    }

    [Fact]
    public void ATipIsGone07SecondsLater()
    {
        Play.Menu();
        // The tip is still there at 0.65 s and gone by 0.75 s, which brackets its 0.7 s lifetime.
        Play.Run("click Claimed", "wait 0.65");
        Assert.NotNull(Play.Tip());
        Play.Run("wait 0.1");
        Assert.Null(Play.Tip());
    }
}
