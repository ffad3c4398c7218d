/*
 * Tests the loader, menu ads, cross-promotion, rewards and time nagging. Each test starts from
 * Session's fresh game, feeds it text commands through Play and checks the loaded scene, objects
 * found by name, printed ad lines and PlayerPrefs. Cross-promotion fetches reach HTTP through
 * HttpClient.DefaultProxy. That proxy is either the one-shot loopback server from Serve or
 * Session's default of loopback port 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void TheLoaderLoadsTheChosenLevel()
    {
        Play("wait 0.1");
        Assert.Equal("MenuChooseBike", Application.loadedLevelName);
    }

    [Fact]
    public void TheLoaderShowsTheUpgradePanelOneTimeInTenUnlessPaidOrOnAndroid()
    {
        // Reseeding with 8 before each load keeps the random draw the same each time. That way
        // only the platform, and then the Unlock pref, decides whether the loader stops on the
        // upgrade panel.
        UnityEngine.Random.InitState(8);
        Play("load Loader", "wait 0.1");
        Assert.Equal("Loader", Application.loadedLevelName);
        Assert.NotNull(Find("UpgradePanel"));

        Application.platform = RuntimePlatform.Android;
        UnityEngine.Random.InitState(8);
        Play("load Loader", "wait 0.1");
        Assert.Equal("MenuChooseBike", Application.loadedLevelName);

        Application.platform = RuntimePlatform.LinuxPlayer;
        PlayerPrefs.SetInt("Unlock", 1);
        UnityEngine.Random.InitState(8);
        Play("load Loader", "wait 0.1");
        Assert.Equal("MenuChooseBike", Application.loadedLevelName);
    }

    [Fact]
    public void TheBannerIsCreatedOnceHiddenInPlayAndAnInterstitialShowsAtGameOver()
    {
        // Lines keeps only the AdMob lines, so this fixes the whole banner and interstitial order
        // through menu, round, game over and Loader, with a single creation.
        string played = Ride() + Play("call GameManager GameOver", "load Loader", "wait 0.1");
        Assert.Equal(new[] { "AdMob banner created", "AdMob banner shown", "AdMob banner hidden",
            "AdMob banner shown", "AdMob interstitial shown", "AdMob banner shown" }, Lines(played, "AdMob"));
    }

    [Fact]
    public void RunInterCountsCallsBeforeAVideoAndBeforeAnInterstitial()
    {
        Play("wait 0.1");
        // The first three calls only count NumOfTimesFullscreenCalled up to 3. The fourth shows a
        // video with NumOfTimesVideoCalled still 0, and the fifth shows an interstitial that makes
        // it 1. Passing false, or having Unlock set, prints nothing.
        Assert.Empty(Shown(Play("call Ads RunInter true", "call Ads RunInter true", "call Ads RunInter true")));
        Assert.Equal(3, PlayerPrefs.GetInt("NumOfTimesFullscreenCalled"));
        Assert.Equal(new[] { "AdColony video shown" }, Shown(Play("call Ads RunInter true")));
        Assert.Equal(0, PlayerPrefs.GetInt("NumOfTimesVideoCalled"));
        Assert.Equal(new[] { "AdMob interstitial shown" }, Shown(Play("call Ads RunInter true")));
        Assert.Equal(1, PlayerPrefs.GetInt("NumOfTimesVideoCalled"));
        Assert.Empty(Play("call Ads RunInter false"));
        PlayerPrefs.SetInt("Unlock", 1);
        Assert.Empty(Play("call Ads RunInter true"));
    }

    static string[] Shown(string played)
    {
        // Drops the banner lines, leaving only full-screen AdMob and AdColony ads.
        return Lines(played, "Ad").Where(l => !l.Contains("banner")).ToArray();
    }

    string NextRound()
    {
        return Play("call GameManager ReloadGame", "wait 0.1", "call GameManager StartGame", "wait 0.2", "call GameManager GameOver");
    }

    [Fact]
    public void EveryOtherGameOverPlaysAVideo()
    {
        Ride();
        // Game overs alternate interstitial, video, interstitial, and each NextRound adds one more
        // round.
        Assert.Equal(new[] { "AdMob interstitial shown" }, Shown(Play("call GameManager GameOver")));
        Assert.Equal(new[] { "AdColony video shown" }, Shown(NextRound()));
        Assert.Equal(new[] { "AdMob interstitial shown" }, Shown(NextRound()));
    }

    [Fact]
    public void AGameOverWithNoVideoShowsAnInterstitialAndUnlockedShowsNothing()
    {
        Ride();
        // The first game over only advances the alternation. With AdColony off, the next one,
        // which is the video turn, falls back to an interstitial and prints Video Not Available.
        Play("ads adcolony off", "call GameManager GameOver");
        string played = NextRound();
        Assert.Equal(new[] { "AdMob interstitial shown" }, Shown(played));
        Assert.Contains("Video Not Available", played);
        PlayerPrefs.SetInt("Unlock", 1);
        Assert.Empty(Shown(NextRound()));
    }

    static int Serve(Dictionary<string, byte[]> files)
    {
        // Port 0 lets the system choose a free port, which is read back after Start so the caller
        // can use it at once.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            // Answers exactly files.Count connections, one request each. The background flag keeps
            // a thread that is left waiting from holding the process open.
            for (int served = 0; served < files.Count; served++)
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    // Through a proxy the request line's second word is a full URL, so its path is
                    // the lookup key: a URL ending in /Ads/1.png gives /Ads/1.png. Headers are
                    // then skipped up to the blank line.
                    string path = new Uri(reader.ReadLine().Split(' ')[1]).AbsolutePath;
                    while (reader.ReadLine() != string.Empty) { }
                    byte[] body = files[path];
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                }
            listener.Stop();
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    [Fact]
    public void CrossPromotionShowsAFetchedAdAndAClickOpensItsLink()
    {
        byte[] image = { 137, 80, 78, 71 };
        // Every WWW fetch goes to this proxy whatever host the game names. The three files are the
        // ad count, ad 1's link and its image.
        HttpClient.DefaultProxy = new WebProxy("127.0.0.1", Serve(new Dictionary<string, byte[]> {
            { "/Ads/numberOfAdsAvailable.txt", Encoding.ASCII.GetBytes("1") },
            { "/Ads/1_android.txt", Encoding.ASCII.GetBytes("http://games.example/next") },
            { "/Ads/1.png", image } }));
        // The bytes only need to come back unchanged in the texture. The first click should open
        // the served link and the second should print nothing.
        Play("wait 0.2");
        GUITexture ad = Find("NewGames").GetComponent<GUITexture>();
        Assert.True(ad.enabled);
        Assert.Equal(image, ad.texture.data);
        Assert.Contains("Opening http://games.example/next", Play("click 20 20"));
        Assert.Empty(Play("click 200 200"));
    }

    [Fact]
    public void AFailedCrossPromotionFetchShowsNothing()
    {
        Play("wait 0.2");
        // Left on Session's proxy at loopback port 1, the fetch is expected to fail.
        Assert.False(Find("NewGames").GetComponent<GUITexture>().enabled);
        Assert.DoesNotContain("Opening", Play("click 20 20"));
    }

    [Fact]
    public void AWatchedRewardVideoPaysAndThenAsksToWait()
    {
        Play("wait 0.1");
        Assert.NotNull(Find("RewardReady"));
        // A finished Unity ad pays 50. After a menu reload, the 30 minute wait message replaces
        // RewardReady.
        Play("call Reward DoReward", "wait 0.1");
        Assert.Equal(50, ConfigurationDirector.Player.Money);
        Assert.Equal("Thanks heres $50", Text("RewardComplete"));
        Play("load MenuChooseBike", "wait 0.1");
        Assert.Null(Find("RewardReady"));
        Assert.Equal("Come Back in 30 minutes to earn a reward", Text("RewardNotAvailable"));
    }

    [Fact]
    public void RewardsPayNothingForSkippedFailedOrMissingAdsAndDoubleWhenBought()
    {
        Play("ads unity skipped", "wait 0.1", "call Reward DoReward");
        Assert.Equal("The ad was skipped before reaching the end", Text("RewardComplete"));
        Play("ads unity failed", "call Reward DoReward");
        Assert.Equal("Hmmm no ad", Text("RewardComplete"));
        Assert.Equal(0, ConfigurationDirector.Player.Money);

        Play("ads unity off", "ads adcolony off", "load MenuChooseBike", "wait 0.1");
        Assert.Equal("AD Not Ready in . Please Try Again Later", Text("RewardNotAvailable"));
        Play("call Reward DoReward");
        Assert.Equal("Sorry no video available please try again later", Text("RewardComplete"));

        // The bought version doubles the payment from 50 to 100.
        XPSettings.isBoughtVersion = true;
        Play("ads unity finished", "call Reward DoReward");
        Assert.Equal(100, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void AnAdColonyRewardPaysForAShownVideoAndCanBeEarnedAgain()
    {
        // With Unity ads off, AdColony pays, and the payment is checked only after waiting more
        // than a second.
        Play("ads unity off", "wait 0.1", "call Reward DoReward", "wait 1.1");
        Assert.Equal(50, ConfigurationDirector.Player.Money);
        // Back-dating Vid by 31 minutes, in ToBinary form, passes the 30 minute wait. Toggling
        // Reward off and on lets it see that time.
        PlayerPrefs.SetString("Vid", DateTime.Now.AddMinutes(-31).ToBinary().ToString());
        GameObject reward = Find("Reward");
        reward.SetActive(false);
        reward.SetActive(true);
        Play("wait 0.1");
        Assert.NotNull(Find("RewardReady"));
        Play("call Reward DoReward", "wait 1.1");
        Assert.Equal(100, ConfigurationDirector.Player.Money);

        // A video not marked as shown pays nothing, so the money stays at 100.
        AdColony.shown = false;
        Play("call Reward DoReward", "wait 1.1");
        Assert.Equal(100, ConfigurationDirector.Player.Money);
    }

    [Fact]
    public void TimeNaggingFlagsTheFirstLoadAndRoundsTheMinutesSinceAnAction()
    {
        Play("wait 0.1");
        Assert.True(XPTimeNagging.isFirstLoad);
        Play("load MenuChooseBike", "wait 0.1");
        Assert.False(XPTimeNagging.isFirstLoad);

        // A key with no stored time gives -1. The expected minutes are rounded and unsigned: 170 s
        // back is 2.83, so 3; 3 h back is 180; 140 s ahead is 2.33, so 2; SetNewTimeReset gives 0.
        Assert.Equal(-1, XPTimeNagging.GetTimeSinceLastAction("Nag"));
        PlayerPrefs.SetString("Nag", DateTime.Now.AddSeconds(-170).ToBinary().ToString());
        Assert.Equal(3, XPTimeNagging.GetTimeSinceLastAction("Nag"));
        PlayerPrefs.SetString("Nag", DateTime.Now.AddHours(-3).ToBinary().ToString());
        Assert.Equal(180, XPTimeNagging.GetTimeSinceLastAction("Nag"));
        PlayerPrefs.SetString("Nag", DateTime.Now.AddSeconds(140).ToBinary().ToString());
        Assert.Equal(2, XPTimeNagging.GetTimeSinceLastAction("Nag"));
        XPTimeNagging.SetNewTimeReset("Nag");
        Assert.Equal(0, XPTimeNagging.GetTimeSinceLastAction("Nag"));
    }
}
