/*
 * Checks how SDKManager turns ad requests, rewards, start-up and Escape into Android calls for
 * each channel, reading the "Android: " lines that Play.Output captures. Replies from the Android
 * side are simulated by sending onAdClick or onShowMsg to the SDKManager object.
 */
using UnityEngine;
using Xunit;

public class SDKManagerTests
{
    static string Ask(ADSort sort, int id)
    {
        return Play.Output(() => SDKManager.Instance.AdShowRequest_Unity(sort, id, ""));
    }

    /// <summary>
    /// The same image ids map to different calls on each channel, and oppo_cn is routed the same
    /// way as oppo.
    /// </summary>
    [Theory]
    [InlineData("oppo", "UShowMultipleNativeInterstitialAd(1001)", "UShowMultipleNativeInterstitialAd(2)")]
    [InlineData("oppo_cn", "UShowMultipleNativeInterstitialAd(1001)", "UShowMultipleNativeInterstitialAd(2)")]
    [InlineData("2345", "UShowFullScreenVideo(1001)", "UShowInterstitialAd(2)")]
    public void ImageRequestsAreRoutedByChannel(string channel, string image1001, string image2)
    {
        Play.Menu(channel);
        Assert.Contains("Android: " + image1001, Ask(ADSort.IMAGE, 1001));
        Assert.Contains("Android: " + image2, Ask(ADSort.IMAGE, 2));
    }

    [Fact]
    public void RewardRunsOnceWhenTheAndroidSideAnswers101()
    {
        Play.Menu("oppo");
        int runs = 0;
        // On oppo the callback waits for the Android reply. Id 102 is ignored, and a repeated 101
        // does not run it again.
        string asked = Play.Output(() => SDKManager.Instance.OnADClick(() => runs++));
        Assert.Contains("Android: UShowReward(101)", asked);
        Play.Run("send SDKManager onAdClick 102");
        Assert.Equal(0, runs);
        Play.Run("send SDKManager onAdClick 101", "send SDKManager onAdClick 101");
        Assert.Equal(1, runs);
    }

    [Fact]
    public void WithoutAdsTheRewardComesAtOnce()
    {
        Play.Menu();
        int runs = 0;
        // With no channel, no Android call is made and the callback runs straight away.
        string asked = Play.Output(() => SDKManager.Instance.OnADClick(() => runs++));
        Assert.Equal(1, runs);
        Assert.DoesNotContain("Android:", asked);
    }

    [Theory]
    [InlineData("oppo", "UInitNativeBanner(currentActivity, OPPO_BANNER_POS_ID, OPPO_BANNER_OPEN_ID, 1, 2)")]
    [InlineData("2345", "UInitBanner(currentActivity, mix_banner, OPEN_ID_2345_BANNER, 1, 2)")]
    [InlineData("233", "UInitReward(currentActivity, mix_reward, OPEN_ID_233_REWARD, 101, 2)")]
    [InlineData("美图", "ULogin(currentActivity)")]
    [InlineData("xiaomi", "UInitReward(currentActivity, mix_reward, OPEN_ID_DEFAULT_REWARD, 101, 2)")]
    public void InitCallsFollowTheChannel(string channel, string call)
    {
        Host.Start(channel);
        // Each channel's init call is printed within 0.1 s of start, while the game is still on
        // Loading.
        Assert.Contains("Android: " + call, Play.Output("wait 0.1"));
    }

    [Fact]
    public void EscapeQuitsTheGameOnAMixChannelAndAsksTheActivityOnOppo()
    {
        Play.Menu("2345");
        Play.Run("press Escape", "wait 0.05");
        // On 2345, Escape quits the engine, while on oppo it asks the activity through UQuitGame
        // instead.
        Assert.True(Engine.quit);

        Play.Menu("oppo");
        Assert.Contains("Android: UQuitGame(currentActivity)", Play.Output("press Escape", "wait 0.05"));
        Assert.False(Engine.quit);
    }

    [Fact]
    public void AFailedRewardShowsTheToast()
    {
        Play.Menu("oppo");
        // The suffix _0 on reply 101 shows the toast, and _1 does not.
        Assert.Contains("Android: showToast(资源未准备好)", Play.Output("send SDKManager onShowMsg 101_0"));
        Assert.DoesNotContain("showToast", Play.Output("send SDKManager onShowMsg 101_1"));
    }

    [Theory]
    [InlineData("oppo")]
    [InlineData("oppo_cn")]
    public void BannerShowsInALevelRefreshesAndClosesWhenItEnds(string channel)
    {
        Play.Menu(channel);
        // The tutorial flag is set, so Level1 loads straight away. The banner shows on entry,
        // shows again after 30 s, and closes on the way home.
        PlayerPrefs.SetInt("TurtorialStart", 1);
        Assert.Contains("Android: UShowNativeBanner()", Play.Output("click ShowPopLevelSlect", "wait 0.05", "click Level1", "wait 0.05"));
        Assert.Contains("Android: UShowNativeBanner()", Play.Output("wait 30"));
        Assert.Contains("Android: UCloseNativeBanner()", Play.Output("click Pausem", "click Home", "wait 0.05"));
    }
}
