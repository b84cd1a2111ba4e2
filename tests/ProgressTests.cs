/*
 * Wins level 0 with its hint, then uses the menus to change the selected level and turn audio off.
 * The game is then restarted, and the test checks that coins, stars, unlocks, muted music and the
 * selected level are all restored.
 */
using Xunit;

/// <summary>Progress is kept.</summary>
public class ProgressTests : GameTest
{
    [Fact]
    public void CoinsStarsUnlocksAudioAndSelectedLevelSurviveARestart()
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn");
        Cross(Level.GetHintSolution().HintSteps);
        Do("press winMainMenuBtn", "tap levelBtns2", "tap levelBtns2", "press introMainMenuBtn", "press audioOnBtn");

        string screen = Start("drag slideToPlayBtn 620 0");

        Assert.Contains("levelTitleText: LOG RIDE", screen);
        Assert.True(Shows(screen, "audioOffBtn"));
        Assert.False(Find<Music>().GetComponent<UnityEngine.AudioSource>().isPlaying);
        Assert.Equal(1, Options.GetCoins());
        Assert.Equal(3, Options.GetPuzzleCompletedStars(0));
        Assert.True(Options.IsPuzzleUnlocked(2));
        // Level 2 is unlocked while level 1 stays locked after this run.
        Assert.False(Options.IsPuzzleUnlocked(1));
        Assert.Equal(2, Options.GetSelectedLevel());
    }
}
