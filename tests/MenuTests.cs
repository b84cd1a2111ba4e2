using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Main menu, more info, level dial, unlocking, intro, pause menu and hints.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuSlideOpensTheDialAShortSlideSpringsBackAndAudioToggles()
    {
        Assert.True(Shows(Start("drag slideToPlayBtn 200 0"), "mainMenuPanel"));
        player.Wait(0.5f);
        Assert.Equal(-300, Find<GUIManager>().slideToPlayBtn.transform.localPosition.x);

        string screen = Do("press audioOnBtn");
        Assert.True(Shows(screen, "audioOffBtn"));
        Assert.False(Options.IsAudioEnabled());
        Assert.False(Find<Music>().GetComponent<AudioSource>().isPlaying);
        Assert.False(Find<SFX>().enabled);
        screen = Do("press audioOffBtn");
        Assert.True(Options.IsAudioEnabled());
        Assert.Contains("sounds: music", screen);
        Assert.Contains("buttonPress", screen);

        Assert.True(Shows(Do("drag slideToPlayBtn 620 0"), "levelSelectPanel"));
    }

    [Fact]
    public void MoreInfoOpensEachAddressAsksForARatingAndGoesBack()
    {
        Assert.True(Shows(Start("press moreInfoBtn"), "moreInfoPanel"));
        Assert.Equal("ViewMoreInfo", Events.Last().Name);
        foreach (string[] b in new[] {
            new[] { "moreFacebookButton", "http://www.facebook.com/SampleStudioHQ", "ViewFacebook" },
            new[] { "moreTwitterButton", "http://twitter.com/SampleStudioHQ", "ViewTwitter" },
            new[] { "moreWebsiteButton", "http://www.samplestudio.example/", "ViewWebsite" },
            new[] { "moreGamesBtn", "http://www.samplestudio.example/", "ViewMoreInfoMoreGames" } })
        {
            Assert.Contains("opened: " + b[1], Do("press " + b[0]));
            Assert.Equal(b[2], Events.Last().Name);
        }
        Assert.True(Shows(Do("press moreRateThisButton"), "askToRatePanel"));
        Assert.False(Shows(Do("tap remindMeLaterBtn"), "askToRatePanel"));
        Assert.True(Shows(Do("press moreInfoExitBtn"), "mainMenuPanel"));
    }

    [Fact]
    public void TheDialMovesByButtonsDragAndTapAndOpensTheSelectedLevel()
    {
        Start();
        Options.SetPuzzleCompletedStars(1, 2);
        Assert.Contains("levelTitleText: CHERRY PICKING", Do("drag slideToPlayBtn 620 0"));
        string screen = Do("press nextBtn");
        Assert.Contains("levelTitleText: MINE SHAFTED", screen);
        Assert.False(Shows(screen, "levelLockBtns1"));
        Assert.Contains("sprites: background menuBG star1Full star2Full star3Empty", screen);
        Assert.Contains("levelTitleText: CHERRY PICKING", Do("press prevBtn"));
        Assert.Contains("levelTitleText: LOG RIDE", Do("drag levelBtns0 -250 0"));

        screen = Do("tap levelBtns3");
        Assert.Contains("levelTitleText: JAILHOUSE BLUES", screen);
        Assert.True(Shows(screen, "levelLockBtns3"));
        Assert.DoesNotContain("star", screen);
        Assert.Contains("introLevelTitleText: JAILHOUSE BLUES", Do("tap levelBtns3"));
    }

    [Fact]
    public void TheDialStopsAtBothEnds()
    {
        Start("drag slideToPlayBtn 620 0");
        Assert.Contains("levelTitleText: CHERRY PICKING", Do("press prevBtn"));
        Assert.Equal(0.25f, Find<LevelGalleryDial>().prevBtn.color.a);
        Assert.Contains("levelTitleText: BAG SNATCHERS", Do("tap levelBtns19", "press nextBtn"));
        Assert.Equal(0.25f, Find<LevelGalleryDial>().nextBtn.color.a);
    }

    [Fact]
    public void ALockedLevelCostsACoinUntilNoneAreLeftAndAnUnlockedOrStarredOneIsFree()
    {
        Start();
        Assert.Equal(3, Options.GetCoins());
        OpenLevel(0);
        Assert.Equal(2, Options.GetCoins());
        Assert.True(Options.IsPuzzleUnlocked(0));
        Do("press introMainMenuBtn", "tap levelBtns0");
        Assert.Equal(2, Options.GetCoins());

        Do("press introMainMenuBtn", "tap levelBtns1", "tap levelBtns1", "press introMainMenuBtn", "tap levelBtns2", "tap levelBtns2", "press introMainMenuBtn");
        Assert.Equal(0, Options.GetCoins());
        string screen = Do("tap levelBtns3", "tap levelBtns3");
        Assert.Contains("earnCoinsMessageTxt: YOU NEED MORE COINS TO UNLOCK THIS.", screen);
        Assert.False(Options.IsPuzzleUnlocked(3));

        Options.SetPuzzleCompletedStars(4, 2);
        screen = Do("press exitEarnCoinsBtn", "tap levelBtns4", "tap levelBtns4");
        Assert.Contains("introLevelTitleText: HAPPY COUPLES", screen);
        Assert.Equal(0, Options.GetCoins());
    }

    [Fact]
    public void TheIntroShowsTheLevelItsRulesGoBackToItAndStartBeginsPlay()
    {
        Start();
        Options.SetPuzzleCompletedStars(2, 3);
        string screen = OpenLevel(2);
        Assert.Contains("introLevelTitleText: LOG RIDE", screen);
        Assert.Contains("introLevelScenarioText: " + Constants.GetLevelScenario(2).Replace("\n", "\\n"), screen);
        Assert.Contains("sprites: background menuBG introStar1Full introStar2Full introStar3Full", screen);

        screen = Do("press introRulesBtn");
        Assert.True(Shows(screen, "rulesPanel"));
        Assert.Contains("rulesTexts0: GORILLA VS HUMAN", screen);
        Assert.True(Shows(Do("press exitRulesBtn"), "levelIntroPanel"));
        Assert.True(Shows(Do("press introMainMenuBtn"), "levelSelectPanel"));

        Do("tap levelBtns2");
        Assert.True(Shows(Do("press introStartGameBtn"), "gameControlsPanel"));
        Assert.Equal("PlayLevel", Events.Last().Name);
        Assert.Equal("2 LOG RIDE", Events.Last().Parameters["Level"]);
    }

    [Fact]
    public void ThePauseMenuShowsRulesHelpAndAudioResumesAndLeavesTheLevel()
    {
        Start();
        OpenLevel(0);
        Assert.True(Shows(Do("press introStartGameBtn", "press pauseBtn"), "pausePanel"));
        Assert.Contains("rulesTexts1: CAT VS MOUSE", Do("press rulesBtn"));
        Assert.True(Shows(Do("press exitRulesBtn"), "pausePanel"));
        Assert.True(Shows(Do("press helpBtn"), "helpPanel"));
        Assert.True(Shows(Do("press exitHelpBtn"), "pausePanel"));
        Assert.True(Shows(Do("press pausedAudioOnBtn"), "pausedAudioOffBtn"));
        Assert.False(Options.IsAudioEnabled());
        Assert.True(Shows(Do("press pausedAudioOffBtn"), "pausedAudioOnBtn"));
        Assert.True(Shows(Do("press unpauseBtn"), "gameControlsPanel"));

        string screen = Do("press pauseBtn", "press menuBtn");
        Assert.True(Shows(screen, "levelSelectPanel"));
        Assert.Null(Level);
        Assert.Equal("AbortedLevel", Events.Last().Name);
    }

    [Fact]
    public void AHintPlaysTheBoughtStepsAndPricesLessWhatWasBought()
    {
        Start();
        OpenLevel(3);
        string screen = Do("press introStartGameBtn", "press pauseBtn", "press hintBtn");
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(n => Shows(screen, "buy" + n + "HintBtn")));
        Assert.Contains("buy3HintTxt: 3", screen);
        Assert.Contains("hintPurchaseCoinsBalance: COINS: 2", screen);

        Assert.True(Shows(Do("press buy1HintBtn"), "hintPlaybackPanel"));
        Assert.Equal(1, Options.GetCoins());
        player.Wait(5);
        screen = Do();
        Assert.True(Shows(screen, "gameControlsPanel"));
        Assert.Contains("farshore [thief police]", screen);
        Assert.Contains("movesText: MOVES: 1   PAR: 17", screen);

        screen = Do("press pauseBtn", "press hintBtn");
        Assert.Contains("buy1HintTxt: 0", screen);
        Assert.Contains("buy2HintTxt: 1", screen);
        Assert.Contains("earnCoinsMessageTxt: YOU NEED MORE COINS TO UNLOCK THIS.", Do("press buy3HintBtn"));

        Do("press exitEarnCoinsBtn", "press buy2HintBtn");
        Assert.Equal(0, Options.GetCoins());
        Assert.True(Shows(Do("press exitHintPlaybackBtn"), "gameControlsPanel"));
        player.Wait(3);
        Assert.Contains("vehicle at foreshore []  farshore []", Do());
    }

    [Theory]
    [InlineData(3, 5)]
    [InlineData(7, 1)]
    [InlineData(8, 2)]
    [InlineData(15, 3)]
    [InlineData(20, 5)]
    public void TheHintShopOffersAButtonForEachFourStepsOfPar(int par, int buttons)
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn");
        Level.par = par;
        string screen = Do("press pauseBtn", "press hintBtn");
        Assert.Equal(buttons, Enumerable.Range(1, 5).Count(n => Shows(screen, "buy" + n + "HintBtn")));
    }
}
