/*
 * Drives the escape-key quit dialog, the on-screen debug menu and the two texture-swapping dev
 * tools through scripted input. Each test checks the state left behind: time scale, saved prefs,
 * coins, level locks and stars, the ad flag, a screenshot file, or material textures. The atlas
 * theory sets the screen size before starting, so the texture tier it loads follows the width.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The quit dialog, the debug overlay and the dev tools.</summary>
public class QuitDebugDevToolTests : GameTest
{
    [Fact]
    public void EscapeSavesAndAsksToQuitResumeOrEscapeGoesBackAndExitQuits()
    {
        Start();
        // The value written through HashPrefs is read back from PlayerPrefs once escape opens the
        // dialog, so opening the dialog saves prefs.
        MelraLia.HashPrefs.SetInt("C", 7);
        string screen = Do("key escape");
        Assert.True(Shows(screen, "exitPanel"));
        // Opening the dialog pauses with a time scale of 0. Closing it by escape, resume or exit
        // leaves 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(7, PlayerPrefs.GetInt("C", 0));

        Assert.False(Shows(Do("key escape"), "exitPanel"));
        Assert.Equal(1, Time.timeScale);
        Do("key escape");
        Assert.False(Shows(Do("press resumeButton"), "exitPanel"));
        Assert.Equal(1, Time.timeScale);

        Do("key escape", "press exitButton");
        Assert.True(Engine.HasQuit);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResumeKeepsAPauseThatWasThereBefore()
    {
        Start();
        // A pause that existed before the dialog opened must still be there after resume, so
        // resume does not simply set 1.
        Time.timeScale = 0;
        Do("key escape", "press resumeButton");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheDebugOverlayShowsAndChangesCoinsLocksLevelsSwitchesAdsAndTakesAScreenshot()
    {
        Start();
        Assert.Contains("gui: 3 Coins [menu]", Do("click menu"));
        Assert.Contains("gui: 4 Coins", Do("click Add 1 VC"));
        // Coins start at 3 and become 4 after Add. Five removals then end at 0 rather than -1, so
        // removal stops at zero.
        for (int i = 0; i < 5; i++)
            Do("click Remove 1 VC");
        Assert.Equal(0, Options.GetCoins());

        Options.SetPuzzleUnlocked(3, true);
        Options.SetPuzzleCompletedStars(19, 3);
        // Lock All Levels also clears stars, shown on level 19, which had three.
        Do("click Lock All Levels");
        for (int level = 0; level < 20; level++)
            Assert.False(Options.IsPuzzleUnlocked(level));
        Assert.Equal(0, Options.GetPuzzleCompletedStars(19));

        Assert.Contains("[Enable Ads (Ads are Off)]", Do("click Disable Ads"));
        Assert.True(Options.dbgDisableAds);
        Assert.Contains("[Disable Ads (Ads are On)]", Do("click Enable Ads"));

        File.Delete("Screenshot.png");
        // In the screenshot frame the debug menu is hidden and the ExitButton is disabled. One
        // second later both are enabled again.
        Assert.DoesNotContain("[menu]", Do("click Take Screenshot"));
        Assert.True(File.Exists("Screenshot.png"));
        Assert.False(Find<ExitButton>().enabled);
        player.Wait(1);
        Assert.True(Find<DbgOnGUI>().enabled);
        Assert.True(Find<ExitButton>().enabled);
    }

    [Fact]
    public void TheDevToolsNullOrSetTheirMaterialsTextures()
    {
        Start();
        DevToolSwapSpriteAtlasTextures atlases = Find<DevToolSwapSpriteAtlasTextures>();
        Do("click Reference null Atlases (for use in final build)");
        Assert.All(atlases.materials, m => Assert.Null(m.mainTexture));
        Do("click Reference the Generated Atlases (for use with 'Build Atlases')");
        // Each material receives the generated atlas at the same index.
        Assert.Equal(atlases.generatedAtlases, System.Array.ConvertAll(atlases.materials, m => m.mainTexture));
        Do("click Reference correct textures (for dev testing)");
        // With the default screen, the correct textures are the 2048 tier.
        Assert.All(atlases.materials, m => Assert.Equal(2048, m.mainTexture.width));

        DevToolSwapSpriteTextTextures texts = Find<DevToolSwapSpriteTextTextures>();
        Do("click Reference null Textures (for use in final build)");
        Assert.Null(texts.materials[0].mainTexture);
        Do("click Reference correct Textures (for dev testing)");
        Assert.Same(texts.textures[0], texts.materials[0].mainTexture);
    }

    [Theory]
    [InlineData(480, 320, 512)]
    [InlineData(1024, 768, 1024)]
    public void TheAtlasToolLoadsTheTierOfTheScreensWidth(int width, int height, int tier)
    {
        // Width picks the tier: 480 gives 512-wide textures and 1024 gives 1024. Nulling first
        // makes the second click load the textures afresh.
        Screen.width = width;
        Screen.height = height;
        Start("click Reference null Atlases (for use in final build)", "click Reference correct textures (for dev testing)");
        Assert.All(Find<DevToolSwapSpriteAtlasTextures>().materials, m => Assert.Equal(tier, m.mainTexture.width));
    }
}
