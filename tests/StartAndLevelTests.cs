/*
 * Covers start-up and play of the twenty levels. The screen resolution chooses the splash, the GUI
 * camera size and the texture tier, the camera's culling turns on over two frames, and the main
 * menu starts music. Each level must refuse a crossing that breaks its rule without counting a
 * move, and its hint must win with three stars. Other tests cover boarding and shipping by button,
 * tap and drag, refusals of empty, rowerless and full boats with a red blink, and a win over par
 * scoring two stars.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, and playing the twenty levels.</summary>
public class StartAndLevelTests : GameTest
{
    [Theory]
    [InlineData(1136, 640, "1136x640", 640, 2048)]
    [InlineData(960, 640, "960x640", 640, 1024)]
    [InlineData(1024, 768, "1024x768", 768, 1024)]
    [InlineData(480, 320, "480x320", 640, 512)]
    public void StartShowsTheSplashForTheAspectThenTheMainMenuWithTheTiersAssets(int width, int height, string splash, float guiSize, int tier)
    {
        // Each row gives the resolution, the splash named for it, the expected camera size and the
        // tier. 480x320 gets size 640 like the 640-high screens, and of these rows only 1136 gets
        // the 2048 tier.
        Screen.width = width;
        Screen.height = height;
        player = new GamePlayer();
        Assert.Contains("shown: SplashScreen-" + splash + "(Clone)", player.Screen());

        // Frames are stepped until scene 1 loads. The GUI camera then renders no layers (mask 0)
        // for one frame and all layers (-1) from the next.
        while (Engine.Scene != 1)
            Engine.Frame(GamePlayer.FrameTime);
        Camera guiCamera = Find<GUIManager>().guiCamera;
        Assert.Equal(guiSize, guiCamera.orthographicSize);
        Engine.Frame(GamePlayer.FrameTime);
        Assert.Equal(0, guiCamera.cullingMask);
        Engine.Frame(GamePlayer.FrameTime);
        Assert.Equal(-1, guiCamera.cullingMask);

        string screen = Do();
        Assert.Contains("panels: mainMenuPanel menuCommonPanel", screen);
        Assert.True(Find<Music>().GetComponent<AudioSource>().isPlaying);
        Assert.Equal(tier, Find<GUIManager>().menuBG.GetComponent<Renderer>().sharedMaterial.mainTexture.width);
        // The font placeholders are a quarter of their tier's size.
        Assert.Equal(tier / 4, Find<GUIManager>().movesText.GetComponent<Renderer>().sharedMaterial.mainTexture.width);
    }

    /// <summary>
    /// Each row gives a level, a crossing that breaks one of its rules, the refusal message, and
    /// the counter, which stays at its start value. Levels 7 and 15 are timed and show TIME and
    /// MAX: their crossings take 20 and 36 against limits of 18 and 30.
    /// </summary>
    [Theory]
    [InlineData(0, "tap farmer;press shipItBtn", "WOLF VS CAT", "MOVES: 0   PAR: 7")]
    [InlineData(1, "tap zookeeper;press shipItBtn", "GORILLA NOT WITH WOLF", "MOVES: 0   PAR: 7")]
    [InlineData(2, "tap human1;press shipItBtn", "GORILLA VS HUMAN", "MOVES: 0   PAR: 11")]
    [InlineData(3, "tap redBaker;press shipItBtn", "BLUE BAKER VS RED DONUTS", "MOVES: 0   PAR: 17")]
    [InlineData(4, "tap husband1;press shipItBtn", "JEALOUS HUSBAND", "MOVES: 0   PAR: 9")]
    [InlineData(5, "tap father;tap mother", "VEHICLE CAPACITY", "MOVES: 0   PAR: 13")]
    [InlineData(6, "tap human1;press shipItBtn", "ANIMALS VS HUMAN", "MOVES: 0   PAR: 13")]
    [InlineData(7, "tap person10;tap person5;press shipItBtn;tap person5;press shipItBtn", "MUST BE DONE LESS THAN 18", "TIME: 20   MAX: 18")]
    [InlineData(8, "tap chef1;press shipItBtn", "MICE VS DONUTS", "MOVES: 0   PAR: 9")]
    [InlineData(9, "tap husband1;press shipItBtn", "JEALOUS HUSBAND", "MOVES: 0   PAR: 11")]
    [InlineData(10, "tap man;tap mouse1;press shipItBtn", "CAT VS MOUSE", "MOVES: 0   PAR: 7")]
    [InlineData(11, "tap weight90;tap weight80;press shipItBtn", "RAFT EXCEED 100 KG", "MOVES: 0   PAR: 9")]
    [InlineData(12, "tap redBaker;press shipItBtn", "BLUE BAKER VS RED DONUTS", "MOVES: 0   PAR: 9")]
    [InlineData(13, "tap bigdog;tap smalldog1;press shipItBtn", "BIG DOG VS SMALL DOGS", "MOVES: 0   PAR: 13")]
    [InlineData(14, "tap zookeeper;press shipItBtn", "GORILLA NOT WITH CAT", "MOVES: 0   PAR: 9")]
    [InlineData(15, "tap person12;tap person8;press shipItBtn;tap person8;press shipItBtn;tap person6;press shipItBtn", "MUST BE DONE LESS THAN 30", "TIME: 36   MAX: 30")]
    [InlineData(16, "tap redBaker;press shipItBtn", "BLUE BAKER VS RED DONUTS", "MOVES: 0   PAR: 15")]
    [InlineData(17, "tap firstFather;tap firstMother;press shipItBtn", "CHILD ALWAYS WITH PARENT", "MOVES: 0   PAR: 9")]
    [InlineData(18, "tap redBaker;press shipItBtn", "BLUE BAKER VS OTHER DONUTS", "MOVES: 0   PAR: 7")]
    [InlineData(19, "tap manBig;press shipItBtn", "THIEVES WILL STEAL MONEY", "MOVES: 0   PAR: 13")]
    public void EachLevelRefusesABrokenRuleAndItsHintWinsWithThreeStars(int id, string crossing, string rule, string counter)
    {
        Start();
        OpenLevel(id);
        Do("press introStartGameBtn");

        // The crossing steps are split on semicolons and run in order.
        string screen = Do(crossing.Split(';'));
        Assert.Contains("messageText: " + rule, screen);
        Assert.Contains("movesText: " + counter, screen);

        // Retry restores the start state, so the hint runs from the beginning.
        Do("press retryBtn");
        screen = Cross(Level.GetHintSolution().HintSteps);
        Assert.True(Shows(screen, "winPanel"));
        Assert.Contains("winLevelTitleText: " + Constants.GetLevelTitle(id), screen);
        // A win by the hint gets three full stars, and the same count is saved in Options.
        Assert.Contains("sprites: background menuBG star1Full star2Full star3Full", screen);
        Assert.Equal(3, Options.GetPuzzleCompletedStars(id));
    }

    [Fact]
    public void EntitiesBoardAndLeaveAndTheBoatShipsByButtonTapAndDrag()
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn");
        // The board buttons and a 300-unit drag right or left each move the farmer onto or off the
        // boat.
        Assert.Contains("vehicle at foreshore [farmer]", Do("press boardOnBtn"));
        Assert.Contains("vehicle at foreshore []", Do("press boardOffBtn"));
        Assert.Contains("vehicle at foreshore [farmer]", Do("drag farmer 300 0"));
        Assert.Contains("vehicle at foreshore []", Do("drag farmer -300 0"));
        Do("tap farmer", "tap cat");

        // A boat drag, a boat tap, a passenger drag and the ship button each send the boat across,
        // making four moves.
        Assert.Contains("vehicle at farshore [farmer cat]", Do("drag vehicle 250 0"));
        Assert.Contains("vehicle at foreshore [farmer cat]", Do("tap vehicle"));
        Assert.Contains("vehicle at farshore [farmer cat]", Do("drag cat 300 0"));
        Assert.Contains("vehicle at foreshore [farmer cat]", Do("press shipItBtn"));
        Assert.Contains("movesText: MOVES: 4   PAR: 7", Do());

        string screen = Do("press retryBtn");
        // Retry puts every entity back on the foreshore, empties the boat and resets the counter
        // to 0.
        Assert.Contains("foreshore [farmer wolf cat mouse]  vehicle at foreshore []", screen);
        Assert.Contains("movesText: MOVES: 0   PAR: 7", screen);

        // Away from the world origin a dragged boat still stops at its dock, and the farmer
        // boards past half of its own gap to the boat.
        Level.transform.position = new Vector3(100, 0, 0);
        Do("drag vehicle -200 0");
        // The dock stop is in the level's local space, so the boat ends at local x -150 despite
        // the 100-unit world offset.
        Assert.Equal(-150f, Level.vehicle.transform.localPosition.x);
        // A 220-unit drag is enough for the farmer to board from this offset position.
        Assert.Contains("vehicle at foreshore [farmer]", Do("drag farmer 220 0"));
    }

    [Fact]
    public void EmptyRowerlessAndFullBoatsAreRefusedAndBlink()
    {
        Start();
        OpenLevel(0);
        Do("press introStartGameBtn");
        // An empty boat and one holding only the wolf, with no rower, are refused with different
        // messages, and the boat turns red.
        Assert.Contains("messageText: VEHICLE EMPTY", Do("press shipItBtn"));
        Assert.Contains("messageText: VEHICLE OPERATOR", Do("tap wolf", "press shipItBtn"));
        Assert.Equal(Color.red, Level.vehicle.GetComponent<UIButton>().color);

        // Adding the cat beyond the boat's capacity is refused, so the cat stays on the foreshore.
        string screen = Do("tap farmer", "tap cat");
        Assert.Contains("messageText: VEHICLE CAPACITY", screen);
        Assert.Contains("vehicle at foreshore [wolf farmer]", screen);
        // The capacity refusal's own blink goes on: the refused cat and the boat flash.
        Assert.Equal(Color.red, Level.vehicle.GetComponent<UIButton>().color);
        Assert.Equal(Color.red, Level.foreshore.Occupants.First(e => e.name == "cat").GetComponent<UIButton>().color);
        // After 1.1 seconds the blink is over and the boat is white again.
        player.Wait(1.1f);
        Assert.Equal(Color.white, Level.vehicle.GetComponent<UIButton>().color);
    }

    [Fact]
    public void AWinOverParGetsTwoStarsAndTheNextLevelAfterTheLastIsTheFirst()
    {
        Start();
        OpenLevel(19);
        // These steps take the boat across and back and unload it, so the hint win that follows is
        // two moves over par and earns two stars.
        Do("press introStartGameBtn", "tap manSmall", "tap bagSmall", "press shipItBtn", "press shipItBtn", "tap manSmall", "tap bagSmall");
        string screen = Cross(Level.GetHintSolution().HintSteps);
        Assert.Contains("sprites: background menuBG star1Full star2Full star3Empty", screen);
        Assert.Equal(2, Options.GetPuzzleCompletedStars(19));

        // Unloading the level passes over a renderer that has no material.
        GameObject blank = new GameObject("blank");
        // The blank object carries the JITTexture tag and sits under the level, so the unload pass
        // reaches it.
        blank.AddComponent<Renderer>();
        blank.tag = "JITTexture";
        blank.transform.parent = Level.transform;
        // Pressing next on this level opens a level intro titled CHERRY PICKING.
        screen = Do("press nextLevelBtn");
        Assert.True(Shows(screen, "levelIntroPanel"));
        Assert.Contains("introLevelTitleText: CHERRY PICKING", screen);
    }
}
