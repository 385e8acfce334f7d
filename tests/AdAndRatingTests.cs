/*
 * Drives the leaderboard, the rewarded-video revive and the screenshot button through Play, plus
 * one AdManager test inside the test process. Leaderboard data comes from Ask, which acts as a
 * separate client, so the rows on screen belong to accounts other than the logged-in one.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using QuataBex.Ads;
using UnityEngine;
using Xunit;

public class AdAndRatingTests
{
    [Fact]
    public void TheLeaderboardShowsTheBestTwentyThePlayersPlaceAndMirroredBars()
    {
        using Play play = new Play();
        // Accounts p1 to p21 each take their account as username and post ten times their number,
        // giving scores 10 to 210, one entry more than the board shows.
        for (int i = 1; i <= 21; i++)
        {
            play.Ask("p" + i, "pass123", "api/v1/user/username", "username=p" + i);
            play.Ask("p" + i, "pass123", "api/v1/rank/rankList", "score=" + (10 * i));
        }
        play.LogIn();
        string screen = play.Do("tap rating", "wait 0.1", "screen");
        // Twenty rows, led by p21 at 210; the logged-in account has posted nothing, so its own
        // line shows the unranked text.
        Assert.Equal(20, Regex.Matches(screen, @"ratings/rating\(Clone\)/userName").Count);
        Assert.Matches(@"ratings/rating\(Clone\)/userName: p21\n.*/score: 210\n", screen.Replace("\r", ""));
        Assert.Contains("bg/bg2/myRating/Text: 未上榜", screen);
        Assert.Contains("bg/bg2/ratingBG/Scrollbar [Scrollbar] 1.00", screen);
        Assert.Contains("bg/bg2/ratingBG/Slider [Slider] 0.00", screen);
        // Slider and scrollbar mirror each other: 0.00 against 1.00 at first, and a slider dragged
        // to 0.25 puts the scrollbar at 0.75.
        Assert.Contains("bg/bg2/ratingBG/Scrollbar [Scrollbar] 0.75", play.Do("drag bg/bg2/ratingBG/Slider 0.25", "screen"));

        // Only 160 to 210 beat 155, six scores, so the logged-in account ranks seventh, its row
        // showing the default username it never changed.
        play.Ask("abc123", "pass123", "api/v1/rank/rankList", "score=155");
        Assert.Contains("UIStart/start", play.Do("tap bg/return", "wait 0.1", "screen"));
        screen = play.Do("tap rating", "wait 0.1", "screen");
        Assert.Equal(20, Regex.Matches(screen, @"ratings/rating\(Clone\)/userName").Count);
        Assert.Contains("userName: 无名", screen);
        Assert.Contains("bg/bg2/myRating/Text: 我的排名\t7", screen);
    }

    [Fact]
    public void TheRewardedVideoRevivesAndTheGameGoesOn()
    {
        using Play play = new Play();
        play.LogIn();
        play.Do("tap start", "wait 60");
        string init = play.Do("tap gameover/adInit");
        Assert.Contains("[toast] Init", init);
        Assert.Contains("[toast] True", init);
        string shown = play.Do("tap gameover/adShow");
        Assert.Contains("[toast] 成功复活", shown);
        Assert.Contains("反转", shown);
        Assert.DoesNotContain("gameover/", play.Do("screen"));
        Assert.Contains("游戏结束", play.Do("wait 60"));
    }

    [Fact]
    public void TheAdManagerLoadsShowsAndReportsARewardedVideoOnce()
    {
        // A manager that never preloaded reports nothing finished; one that preloads reports
        // ready.
        Assert.False(new GameObject("AdManager").AddComponent<AdManager>().CheckStatus(AdType.REWARDVIDEO, "reborn", "over"));
        AdManager preloaded = new GameObject("AdManager").AddComponent<AdManager>();
        preloaded.PreLoadAd(AdType.REWARDVIDEO, "reborn");
        Assert.True(preloaded.CheckStatus(AdType.REWARDVIDEO, "reborn", "ok"));

        AdManager ads = QuataBex.Ads.Singleton<AdManager>.Instance;
        Assert.True(ads.Init());
        ads.PreLoadAd(AdType.REWARDVIDEO, "reborn");
        Assert.True(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "ok"));
        Assert.False(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "over"));

        // After a show, ready is gone, and finished and reward each read true once, then false.
        ads.ShowAd(AdType.REWARDVIDEO, "reborn");
        Assert.False(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "ok"));
        Assert.True(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "over"));
        Assert.True(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "reward"));
        Assert.False(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "over"));
        Assert.False(ads.CheckStatus(AdType.REWARDVIDEO, "reborn", "reward"));

        // Captures console output to check that showing an unknown placement prints nothing,
        // restoring the console before asserting.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        ads.ShowAd(AdType.REWARDVIDEO, "nothing");
        Console.SetOut(console);
        Assert.Equal("", printed.ToString());
        Assert.False(ads.CheckStatus(AdType.REWARDVIDEO, "nothing", "ok"));
    }

    [Fact]
    public void TheScreenshotButtonSavesAPictureOfTheScreen()
    {
        using Play play = new Play();
        play.LogIn();
        play.Do("tap screenShoot");
        // Exactly one Screenshot_*.png lands in the data folder; its first four bytes and bytes 16
        // to 23 must equal fixed values.
        string[] shots = Directory.GetFiles(play.Data, "Screenshot_*.png");
        byte[] png = File.ReadAllBytes(Assert.Single(shots));
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 56, 0, 0, 7, 128 }, new[] { png[0], png[1], png[2], png[3], png[16], png[17], png[18], png[19], png[20], png[21], png[22], png[23] });
    }
}
