/*
 * Plays level scenes through text commands and checks what the UI, players, door, timer and shops
 * do. Most tests start with Play.Level, drive the game with the host's commands (press, touch,
 * click, wait) and read state back with Play.Find and Play.Text. The helper properties look their
 * objects up anew on every call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static GameUI UI
    {
        get { return Object.FindObjectOfType<GameUI>(); }
    }

    /// <summary>
    /// Checks the current state of layer 0 of the named object's Animator, such as BlueWalk.
    /// </summary>
    static bool InState(string name, string state)
    {
        return Play.Find(name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    static Rigidbody2D Body(string name)
    {
        return Play.Find(name).GetComponent<Rigidbody2D>();
    }

    // starts the timer, takes both keys and walks both players into the open door
    static void Finish()
    {
        // The short right press starts the level timer, Key1 and Key2 are level 1's two keys, and
        // the wait lets the reward screen appear before Claim is clicked.
        Play.Run("press RightArrow", "wait 0.05", "release RightArrow", "touch Blue Key1", "touch Red Key2",
            "touch Blue Door", "touch Red Door", "wait 1.05");
    }

    [Fact]
    public void LevelStartScalesTheMapShowsTheTipAndMakesBlueCurrent()
    {
        Play.Level(1);
        // Level 1 starts with its map scaled by 1.5, two keys to collect, Blue current with only
        // BlueArrow shown, a blue background (0.4, 0.6, 1) and the timer at 00 : 00.
        Assert.Equal(1.5f, Play.Find("Map_1").transform.localScale.x);
        Assert.Equal("第1关\n收集所有钥匙，红蓝两人都进门", Play.Text("LevelTips"));
        Assert.True(Play.Find("SkipButton"));
        Assert.Equal("2", Play.Text("taskText"));
        Assert.Equal(PlayerType.BLUE, UI.curPlayer.playerType);
        Assert.True(Play.Find("BlueArrow"));
        Assert.False(Play.Find("RedArrow"));
        Assert.Equal(new Color(0.4f, 0.6f, 1, 1).ToString(), Play.Find("BackGround").GetComponent<Image>().color.ToString());
        Assert.Equal("00 : 00", Play.Text("curText"));
    }

    [Fact]
    public void TheLastLevelHasNoSkipButton()
    {
        Play.Level(20);
        Assert.True(Play.Find("Map_20"));
        Assert.False(Play.Find("SkipButton"));
    }

    [Fact]
    public void TheTutorialShowsItsStepsTheFirstTimeOnly()
    {
        Play.Menu();
        // Loaded straight from the menu, _1 shows the tutorial; each step's button hides one hint
        // and shows the next, and after jumpc the Turtorial object is gone. Level _2 loaded next
        // shows no hint.
        SceneManager.LoadScene("_1");
        Play.Run("wait 0.05");
        Assert.True(Play.Find("left"));
        Play.Run("click leftc");
        Assert.False(Play.Find("left"));
        Assert.True(Play.Find("right"));
        Play.Run("click rightc", "click swapc");
        Assert.True(Play.Find("jump"));
        Play.Run("click jumpc");
        Assert.False(Play.Find("Turtorial"));

        SceneManager.LoadScene("_2");
        Play.Run("wait 0.05");
        Assert.False(Play.Find("left"));
    }

    [Fact]
    public void ArrowsMoveTheCurrentPlayerStartTheTimerAndReleaseGoesIdle()
    {
        Play.Level(1);
        Play.Run("press LeftArrow", "wait 0.05");
        // Walking speed is 3 to either side, faceRight is -1 when facing left, and only the
        // current player moves.
        Assert.Equal(-3, Body("PlayerBlue").velocity.x);
        Assert.True(InState("PlayerBlue", "BlueWalk"));
        Assert.Equal(-1, Play.Find("Blue").GetComponent<Player>().faceRight);
        Assert.Equal(0, Body("PlayerRed").velocity.x);
        Play.Run("wait 1");
        // Moving started the timer, so 1.05 s later it reads 00 : 01.
        Assert.Equal("00 : 01", Play.Text("curText"));
        Play.Run("release LeftArrow", "wait 0.05");
        Assert.Equal(0, Body("PlayerBlue").velocity.x);
        Assert.True(InState("PlayerBlue", "BlueIDLE"));
    }

    [Fact]
    public void JumpsOnlyFromTheGround()
    {
        Play.Level(1);
        Play.Run("press UpArrow", "wait 0.05", "release UpArrow");
        // Before the feet touch Ground the jump does nothing; afterwards it gives a vertical speed
        // of 8.
        Assert.Equal(0, Body("PlayerBlue").velocity.y);
        Play.Run("touch BlueFeet Ground", "press UpArrow", "wait 0.05", "release UpArrow");
        Assert.Equal(8, Body("PlayerBlue").velocity.y);
        Assert.True(InState("PlayerBlue", "BlueJump"));
    }

    [Fact]
    public void HeldButtonsMoveAndJump()
    {
        Play.Level(1);
        // down and up send pointer events to the held buttons, which move like the arrow keys.
        Play.Run("down rightHeld", "wait 0.05");
        Assert.Equal(3, Body("PlayerBlue").velocity.x);
        Assert.Equal(1, Play.Find("Blue").GetComponent<Player>().faceRight);
        Play.Run("up rightHeld", "wait 0.05");
        Assert.Equal(0, Body("PlayerBlue").velocity.x);
        Assert.True(InState("PlayerBlue", "BlueIDLE"));
        // wait 0.02 is a single frame, enough for the held jump to act.
        Play.Run("touch BlueFeet Ground", "down jumpHeld", "wait 0.02", "up jumpHeld");
        Assert.Equal(8, Body("PlayerBlue").velocity.y);
    }

    [Fact]
    public void SwapChangesPlayerBackgroundIconAndArrow()
    {
        Play.Level(1);
        // Swapping makes Red current: red background (r = 1), swap_red icon and RedArrow; keys
        // then move only Red, and a second swap returns to Blue.
        Play.Run("click Swap");
        Assert.Equal(PlayerType.RED, UI.curPlayer.playerType);
        Assert.Equal(1, Play.Find("BackGround").GetComponent<Image>().color.r);
        Assert.Equal("swap_red", Play.Find("SwapImage").GetComponent<Image>().overrideSprite.name);
        Assert.True(Play.Find("RedArrow"));
        Assert.False(Play.Find("BlueArrow"));
        Play.Run("press RightArrow", "wait 0.05");
        Assert.Equal(3, Body("PlayerRed").velocity.x);
        Assert.Equal(0, Body("PlayerBlue").velocity.x);
        Play.Run("click Swap");
        Assert.Equal(PlayerType.BLUE, UI.curPlayer.playerType);
        Assert.Equal("swap_blue", Play.Find("SwapImage").GetComponent<Image>().overrideSprite.name);
    }

    [Fact]
    public void SwapIsRefusedWhileAPlayerIsInTheDoor()
    {
        Play.Level(1);
        // Blue entering the open door hands control to Red, and a swap back is refused while Blue
        // is inside.
        Play.Run("touch Blue Key1", "touch Red Key2", "touch Blue Door");
        Assert.Equal(PlayerType.RED, UI.curPlayer.playerType);
        Play.Run("click Swap");
        Assert.Equal(PlayerType.RED, UI.curPlayer.playerType);
    }

    [Fact]
    public void KeysCountDownAndTheLastOpensTheDoor()
    {
        Play.Level(1);
        // A door touched before the keys are collected does not count as a win.
        Play.Run("touch Blue Door", "part Blue Door");
        Assert.False(Play.Find("Blue").GetComponent<Player>().isVic);
        // Each key disappears and lowers the count; the last opens the door, whose animator goes
        // from door to arrow within 1.05 s.
        Play.Run("touch Blue Key1");
        Assert.False(Play.Find("Key1"));
        Assert.Equal("1", Play.Text("taskText"));
        Assert.False(InState("Door", "door"));
        Play.Run("touch Red Key2");
        Assert.Equal("0", Play.Text("taskText"));
        Assert.True(InState("Door", "door"));
        Play.Run("wait 1.05");
        Assert.True(InState("Door", "arrow"));
    }

    [Fact]
    public void BothInTheDoorBringTheRewardAndClaimShowsTheStars()
    {
        Play.Level(1);
        // Output captures the console, where the win sound appears once per player. The reward is
        // absent 0.9 s after the second entry but there by 1.1 s; Claim leaves 25 coins, 3 stars
        // and level 2 unlocked.
        string output = Play.Output("touch Blue Key1", "touch Red Key2", "touch Blue Door", "touch Red Door", "wait 0.9");
        Assert.Equal(2, output.Split("Sound: VIC").Length - 1);
        Assert.True(InState("PlayerBlue", "BlueVic"));
        Assert.Equal("Door", Play.Find("Red").transform.parent.name);
        Assert.False(Play.Find("Reward"));
        Play.Run("wait 0.2", "click Claim", "wait 0.1");
        Assert.False(Play.Find("Reward"));
        Assert.Equal(25, DataManager.Instance.curCoin);
        Assert.True(Play.Find("Vic"));
        Assert.Equal("star3", Play.Find("curStar").GetComponent<Image>().overrideSprite.name);
        Assert.Equal(3, DataManager.Instance.GetcurlvlStar(1));
        Assert.Equal(2, DataManager.Instance.curLvl);
    }

    [Fact]
    public void ClaimByAdGives250()
    {
        Play.Level(1);
        Finish();
        // Claiming by ad leaves 250 coins instead of 25.
        Play.Run("click ClaimByAd");
        Assert.Equal(250, DataManager.Instance.curCoin);
        Assert.True(Play.Find("Vic"));
    }

    [Theory]
    [InlineData(60, 2)]
    [InlineData(120, 1)]
    public void StarsFollowTheTime(int seconds, int stars)
    {
        Play.Level(1);
        Finish();
        // Times of 60 and 120 s give 2 and 1 stars, where the quick run gets 3.
        UI.GetComponent<LevelStar>().curTime = seconds;
        Play.Run("click Claim");
        Assert.Equal(stars, DataManager.Instance.GetcurlvlStar(1));
        Assert.Equal("star" + stars, Play.Find("curStar").GetComponent<Image>().overrideSprite.name);
    }

    [Fact]
    public void OnlyABetterResultReplacesTheStars()
    {
        Play.Level(1);
        DataManager.Instance.saveCurlvlStar(1, 3);
        Finish();
        // A slow 130 s result does not lower the 3 stars already saved.
        UI.GetComponent<LevelStar>().curTime = 130;
        Play.Run("click Claim");
        Assert.Equal(3, DataManager.Instance.GetcurlvlStar(1));
    }

    [Fact]
    public void DeathPausesTheTimerAndCoinsBuyFiveSecondsOfSafety()
    {
        Play.Level(1);
        DataManager.Instance.curCoin = 250;
        // Blue dies 2 s into the level; the revive countdown starts at 10 and the level timer
        // stays at 00 : 02 while it runs.
        Play.Run("press RightArrow", "wait 0.05", "release RightArrow", "wait 2", "touch Blue Death", "part Blue Death");
        Assert.True(Play.Find("Revive"));
        Assert.Equal("10", Play.Text("LastCount"));
        Play.Run("wait 2");
        Assert.Equal("8", Play.Text("LastCount"));
        Assert.Equal("00 : 02", Play.Text("curText"));

        // Reviving with coins takes 200 (250 to 50) and gives 5 s in which death is ignored; after
        // 5.2 s the player can die again and the timer reads 00 : 07.
        Play.Run("click ReviveByCoins");
        Assert.Equal(50, DataManager.Instance.curCoin);
        Assert.False(Play.Find("Revive"));
        Assert.Equal("剩余无敌时间: 5s", Play.Text("ReviveText"));
        Play.Run("touch Blue Death", "part Blue Death");
        Assert.False(Play.Find("Revive"));
        Play.Run("wait 5.2");
        Assert.False(Play.Find("ReviveText"));
        Assert.True(Play.Find("Blue").GetComponent<Player>().isCanDie);
        Assert.Equal("00 : 07", Play.Text("curText"));
    }

    [Fact]
    public void ReviveShortOfCoinsOpensTheCoinShopAndStopsTime()
    {
        Play.Level(1);
        // 199 coins is one short of the 200 a revive costs, so the coin shop opens over the revive
        // panel, time stops and no coins are taken.
        DataManager.Instance.curCoin = 199;
        Play.Run("touch Blue Death", "click ReviveByCoins");
        Assert.True(Play.Find("CoinShop"));
        Assert.True(Play.Find("Revive"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(199, DataManager.Instance.curCoin);
    }

    [Fact]
    public void TheCountdownEndOrGiveUpLoses()
    {
        Play.Level(1);
        // The countdown runs out between 9.9 and 10.1 s, and the lose panel replaces the revive
        // panel.
        Play.Run("touch Blue Death", "wait 9.9");
        Assert.False(Play.Find("Lose"));
        Play.Run("wait 0.2");
        Assert.True(Play.Find("Lose"));
        Assert.False(Play.Find("Revive"));

        Play.Level(1);
        Play.Run("touch Red Drop", "click GiveUp");
        Assert.True(Play.Find("Lose"));
    }

    [Fact]
    public void ColouredHazardsKillOnlyTheOtherPlayer()
    {
        Play.Level(1);
        // Each player is safe in hazards of its own colour; Blue dies in DeathRed, and the revive
        // panel is for Blue.
        Play.Run("touch Red DeathRed", "touch Blue DeathBlue");
        Assert.False(Play.Find("Revive"));
        Play.Run("touch Blue DeathRed");
        Assert.True(Play.Find("Revive"));
        Assert.Equal(PlayerType.BLUE, UI.GetComponent<Revive>().curPlayer.playerType);
    }

    [Fact]
    public void PauseStopsTimeAndHomeGoesBackToMain()
    {
        Play.Level(1);
        Play.Run("click Pausem");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("Pause"));
        Play.Run("click UnPausem");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Find("Pause"));
        // Going home while paused logs no error, reaches Main and leaves the time scale at 1.
        Assert.DoesNotContain("Error", Play.Output("click Pausem", "click Home", "wait 0.05"));
        Assert.Equal("Main", Play.Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayCosts50CoinsOrOpensTheCoinShop()
    {
        Play.Level(1);
        // Replay costs 50: with 49 the coin shop opens and the level keeps its taken key; with 50
        // the coins drop to 0 and _1 reloads with Key1 back.
        DataManager.Instance.curCoin = 49;
        Play.Run("touch Blue Key1", "click Pausem", "click Replay", "wait 0.05");
        Assert.True(Play.Find("CoinShop"));
        Assert.False(Play.Find("Key1"));
        DataManager.Instance.curCoin = 50;
        Play.Run("click Replay", "wait 0.05");
        Assert.Equal(0, DataManager.Instance.curCoin);
        Assert.True(Play.Find("Key1"));
        Assert.Equal("_1", Play.Scene);
    }

    [Fact]
    public void NextLevelNeedsLifeOrOpensTheLifeShop()
    {
        Play.Level(1);
        Finish();
        Play.Run("click Claim");
        // 5 life is one short of the 6 a level needs, so NextWithAd opens the life shop instead of
        // loading _2; after AddLifeByad it does load _2.
        DataManager.Instance.curLife = 5;
        Play.Run("click NextWithAd", "wait 0.05");
        Assert.True(Play.Find("LifeShop"));
        Assert.Equal("_1", Play.Scene);
        Play.Run("click AddLifeByad", "click NextWithAd", "wait 0.05");
        Assert.Equal("_2", Play.Scene);
    }

    [Fact]
    public void SkipAndFullLifeByAdLoadTheNextLevel()
    {
        Play.Level(1);
        // Skipping loads level 2 and raises curLvl; NextFullLifeByAD then sets life to 120 and
        // loads _3.
        Play.Run("click SkipButton", "wait 0.05");
        Assert.Equal("_2", Play.Scene);
        Assert.Equal(2, DataManager.Instance.curLvl);
        Finish();
        Play.Run("click Claim", "click NextFullLifeByAD", "wait 0.05");
        Assert.Equal("_3", Play.Scene);
        Assert.Equal(120, DataManager.Instance.curLife);
    }

    [Fact]
    public void TheCameraFollowsTheCurrentPlayerWhenMoreThan1Point5Away()
    {
        Play.Level(1);
        Transform camera = Play.Find("Camera").transform;
        // Within 3 s the camera settles near the current player at x about -3; a player 0.5 away
        // leaves it still, while one at x = 5 pulls it to between 3.5 and 4.
        Play.Run("wait 3");
        Assert.InRange(camera.position.x, -3.01f, -2.9f);
        Play.Find("PlayerBlue").transform.position = new Vector3(-3.5f, 0, 0);
        Play.Run("wait 1");
        Assert.InRange(camera.position.x, -3.01f, -2.9f);
        Play.Find("PlayerBlue").transform.position = new Vector3(5, 0, 0);
        Play.Run("wait 3");
        Assert.InRange(camera.position.x, 3.5f, 4);
    }
}
