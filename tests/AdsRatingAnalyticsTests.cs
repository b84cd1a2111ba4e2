using System;
using System.Linq;
using System.Reflection;
using FyberPlugin;
using TORVONO;
using UnityEngine;
using Xunit;

/// <summary>Earning coins, ads, the rating prompt and analytics.</summary>
public class AdsRatingAnalyticsTests : GameTest
{
    void OpenEarnCoinsInLevel0()
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn", "press pauseBtn", "press hintBtn", "press coinBalanceBtn");
        player.Wait(1);
    }

    void Load(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Do("press loadVideoBtn");
            player.Wait(1);
        }
    }

    [Fact]
    public void WithoutVideosThreeLoadsGiveCoinsAVideoPaysWhenWatchedAndAnErrorShows()
    {
        OpenEarnCoinsInLevel0();
        Assert.Contains("earnCoinsMessageTxt: NO VIDEO AVAILABLE RIGHT NOW.", Do());
        Load(3);
        Assert.Contains("earnCoinsBalance: COINS: 5", Do());

        Fyber.TestFills[AdFormat.RewardedVideo] = null;
        Load(1);
        string screen = Do();
        Assert.Contains("earnCoinsMessageTxt: A VIDEO HAS LOADED AND IS READY TO PLAY.", screen);
        Do("press watchVideoBtn");
        AudioSource music = Find<Music>().GetComponent<AudioSource>();
        for (int i = 0; i < 30 && Events.Last().Name != "ShowRewardedVideo"; i++)
            Engine.Frame(GamePlayer.FrameTime);
        Assert.False(music.isPlaying);
        Engine.Frame(GamePlayer.FrameTime);
        Assert.True(music.isPlaying);
        Assert.Contains("earnCoinsBalance: COINS: 8", Do());

        Fyber.TestFills[AdFormat.RewardedVideo] = "network down";
        Load(1);
        Assert.Contains("earnCoinsMessageTxt: AN ERROR OCCURRED\\n\\nNETWORK DOWN", Do());
    }

    [Fact]
    public void TheNoVideoFallbackCountsLoadsSinceTheLastVideoAndPaysOnlyBelowTheReward()
    {
        OpenEarnCoinsInLevel0();
        Load(2);
        Fyber.TestFills[AdFormat.RewardedVideo] = null;
        Load(1);
        Fyber.TestFills.Clear();
        Do("press watchVideoBtn");
        player.Wait(1);
        Options.SubtractCoins(Constants.REWARD_PER_AD);
        Load(2);
        Assert.Equal(2, Options.GetCoins());
        Load(1);
        Assert.Equal(5, Options.GetCoins());
        Load(3);
        Assert.Equal(5, Options.GetCoins());
    }

    [Fact]
    public void ALoadedVideoIsKeptWhenThePanelOpensAgainAndPaysWhenWatched()
    {
        OpenEarnCoinsInLevel0();
        Fyber.TestFills[AdFormat.RewardedVideo] = null;
        Load(1);
        Fyber.TestFills.Clear();
        Do("press exitEarnCoinsBtn", "press coinBalanceBtn");
        player.Wait(1);
        Assert.True(Shows(Do(), "watchVideoBtn"));
        int coins = Options.GetCoins();
        Do("press watchVideoBtn");
        player.Wait(1);
        Assert.Equal(coins + Constants.REWARD_PER_AD, Options.GetCoins());
    }

    [Fact]
    public void AnInterstitialShowsOnLeavingAtMostOncePerIntervalAndTheBannerOnlyInPlay()
    {
        Fyber.TestFills[AdFormat.Interstitial] = null;
        Fyber.TestFills[AdFormat.Banner] = null;
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn");
        player.Wait(1);
        Assert.Contains("banner ad at the top", Do());
        Assert.DoesNotContain("banner", Do("press pauseBtn"));
        Assert.DoesNotContain("banner", Do("press menuBtn"));
        Assert.Equal(1, Events.Count(e => e.Name == "ShowAdvert"));
        Assert.True(Find<Music>().GetComponent<AudioSource>().isPlaying);

        Func<int> leaveALevelAgain = () =>
        {
            Do("tap levelBtns0", "press introStartGameBtn");
            player.Wait(1);
            Do("press pauseBtn", "press menuBtn");
            return Events.Count(e => e.Name == "ShowAdvert");
        };
        Assert.Equal(1, leaveALevelAgain());
        player.Wait(Constants.FYBER_TIME_BETWEEN_SHOWN_ADVERTISEMENTS);
        Assert.Equal(2, leaveALevelAgain());
    }

    [Fact]
    public void NoInterstitialOrBannerShowsWhileAdsAreDisabled()
    {
        Fyber.TestFills[AdFormat.Interstitial] = null;
        Fyber.TestFills[AdFormat.Banner] = null;
        Start("click menu", "click Disable Ads");
        OpenLevel(0);
        Do("press introStartGameBtn");
        player.Wait(1);
        Assert.DoesNotContain("banner", Do());
        Do("press pauseBtn", "press menuBtn");
        Assert.DoesNotContain(Events, e => e.Name == "ShowAdvert");
    }

    [Fact]
    public void LaunchesSessionsAndWinsAreCountedThenThePromptComesAndRateNowOpensTheStore()
    {
        Start("resume");
        Assert.Equal(2, Find<RateThisApp>().GetCurrentVersionNumSessions());
        Start();
        Start();
        RateThisApp rateThisApp = Find<RateThisApp>();
        Assert.Equal(3, rateThisApp.GetCurrentVersionNumLaunches());
        Assert.Equal(3, rateThisApp.GetAllVersionsNumLaunches());
        rateThisApp.IncrementSignificantEventCounter(false);
        rateThisApp.IncrementSignificantEventCounter(false);

        OpenLevel(0);
        Do("press introStartGameBtn");
        Assert.False(Shows(Cross(Level.GetHintSolution().HintSteps), "askToRatePanel"));
        Assert.Equal(3, rateThisApp.GetCurrentVersionNumSigEvents());
        Assert.True(Shows(Do("press nextLevelBtn"), "askToRatePanel"));

        string screen = Do("tap rateNowBtn");
        Assert.Contains("opened: market://details?id=com.example.rivercrossing", screen);
        Assert.False(Shows(screen, "askToRatePanel"));
        Assert.True(rateThisApp.GetCurrentVersionHasBeenRated());
        Assert.Equal("WinScreenNextLevel", Events.Last().Parameters["Source"]);
    }

    [Fact]
    public void ANewVersionsFirstLaunchStartsItsCountsOverAndDoesNotPrompt()
    {
        MelraLia.HashPrefs.SetString("RTA_CurrentVersion", "0.9");
        foreach (string count in new[] { "RTA_CVNumLaunches", "RTA_CVNumSessions", "RTA_CVNumSigEvents" })
            MelraLia.HashPrefs.SetInt(count, 5);
        Assert.False(Shows(Start(), "askToRatePanel"));
        RateThisApp rateThisApp = Find<RateThisApp>();
        Assert.Equal(1, rateThisApp.GetCurrentVersionNumLaunches());
        Assert.Equal(1, rateThisApp.GetCurrentVersionNumSessions());
        Assert.Equal(0, rateThisApp.GetCurrentVersionNumSigEvents());
    }

    [Theory]
    [InlineData("all met", true)]
    [InlineData("offline", false)]
    [InlineData("offline in debug", true)]
    [InlineData("too few launches", false)]
    [InlineData("too few sessions", false)]
    [InlineData("too few significant events", false)]
    [InlineData("too few days", false)]
    [InlineData("rated", false)]
    [InlineData("don't ask again", false)]
    [InlineData("asked today", false)]
    [InlineData("asked three days ago", true)]
    public void ThePromptComesOnlyWhenEveryConditionIsMet(string condition, bool asks)
    {
        Start();
        RateThisApp rateThisApp = Find<RateThisApp>();
        rateThisApp.minRequiredLaunches = rateThisApp.minRequiredSessions = rateThisApp.minRequiredSigEvents = 0;
        switch (condition)
        {
            case "offline in debug":
                rateThisApp.debug = true;
                goto case "offline";
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "too few launches": rateThisApp.minRequiredLaunches = 2; break;
            case "too few sessions": rateThisApp.minRequiredSessions = 2; break;
            case "too few significant events": rateThisApp.minRequiredSigEvents = 1; break;
            case "too few days": rateThisApp.minRequiredDays = 1; break;
            case "rated": rateThisApp.AskForRating("test", true); Do("tap rateNowBtn"); break;
            case "don't ask again": rateThisApp.AskForRating("test", true); Do("tap dontAskAgainBtn"); break;
            case "asked today": rateThisApp.AskForRating("test", true); Do("tap remindMeLaterBtn"); break;
            case "asked three days ago":
                rateThisApp.AskForRating("test", true);
                Do("tap remindMeLaterBtn");
                DateTime then = DateTime.Now.AddDays(-3);
                MelraLia.HashPrefs.SetInt("RTA_CVLastAskedYear", then.Year);
                MelraLia.HashPrefs.SetInt("RTA_CVLastAskedMonth", then.Month);
                MelraLia.HashPrefs.SetInt("RTA_CVLastAskedDay", then.Day);
                break;
        }
        Assert.Equal(asks, rateThisApp.AskForRating("test", false));
        Assert.Equal(asks, Shows(Do(), "askToRatePanel"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OneSessionStartsWithTheLiveOrTheTestKeys(bool testMode)
    {
        typeof(Flurry).GetField("hasInitOnce", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        player = new GamePlayer();
        while (Engine.Scene != 1)
            Engine.Frame(GamePlayer.FrameTime);
        Options.dbgFlurryTestMode = testMode;
        player.Wait(1);
        string[] keys = testMode ? new[] { Constants.FLURRY_ID_IPAD_TEST, Constants.FLURRY_ID_ANDROID_TEST } : new[] { Constants.FLURRY_ID_IPAD_LIVE, Constants.FLURRY_ID_ANDROID_LIVE };
        Assert.Equal(keys, FlurryAnalytics.Instance.Sessions.Last());

        int sessions = FlurryAnalytics.Instance.Sessions.Count;
        Start();
        Assert.Equal(sessions, FlurryAnalytics.Instance.Sessions.Count);
    }

    [Fact]
    public void EachGameEventIsLoggedWithItsParametersAndTheLevelsTimedEventEnds()
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn", "press pauseBtn", "press rulesBtn", "press exitRulesBtn", "press helpBtn", "press exitHelpBtn",
            "press hintBtn", "press buy1HintBtn", "press exitHintPlaybackBtn", "press pauseBtn", "press menuBtn");
        Assert.Equal(new[] { "PlayLevel", "ViewRules", "ViewHelp", "ViewHint", "AbortedLevel" }, Events.Select(e => e.Name));
        Assert.All(Events, e => Assert.Equal("0 CHERRY PICKING", e.Parameters["Level"]));
        Assert.True(Events[0].Timed && Events[0].Ended);
        Assert.Equal("false", Events[0].Parameters["Completed"]);
        Assert.Equal("1", Events[3].Parameters["Extent"]);
        Assert.Equal("1", Events[4].Parameters["Attempts"]);

        Events.Clear();
        Do("tap levelBtns0", "press introStartGameBtn", "press retryBtn");
        Cross(Level.GetHintSolution().HintSteps);
        Assert.Equal(new[] { "PlayLevel", "CompletedLevel" }, Events.Select(e => e.Name));
        Assert.True(Events[0].Ended);
        Assert.Equal("true", Events[0].Parameters["Completed"]);
        FlurryEvent won = Events[1];
        Assert.Equal(new[] { "2", "7", "3", "ButtonsAndTap" }, new[] { "Attempts", "Moves", "Stars", "Controls" }.Select(k => won.Parameters[k]));
    }

    [Theory]
    [InlineData(true, true, true, "ButtonsAndDragAndTap")]
    [InlineData(true, true, false, "ButtonsAndDrag")]
    [InlineData(false, true, true, "DragAndTap")]
    [InlineData(true, false, false, "Buttons")]
    [InlineData(false, true, false, "Drag")]
    [InlineData(false, false, true, "Tap")]
    [InlineData(false, false, false, null)]
    public void AWinNamesTheControlsUsed(bool buttons, bool drag, bool tap, string controls)
    {
        Flurry.OnLevelCompleted(0, 1, 7, 3, buttons, drag, tap);
        FlurryEvent won = Events.Last();
        Assert.Equal(controls, won.Parameters.ContainsKey("Controls") ? won.Parameters["Controls"] : null);
    }
}
