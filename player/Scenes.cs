/*
 * Builds the game's scenes in code and registers them with the Engine: index 0 is a preloader and
 * index 1 is the game. BuildGame first creates the three shared materials that Make, NewRule and
 * BuildLevel read. It then makes the cameras and the game's manager objects, and one Puzzle per
 * Levels row under a deactivated holder. It calls Fill on the main components, so that every
 * reference still null gets a new object named after its field. Because Fill only fills nulls,
 * fields set by hand before it keep their values, and the re-parenting after each Fill relies on
 * the objects Fill has just made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game's two scenes, built in code as the Unity editor would have saved them: every reference
/// the inspector would set is set, and a reference left empty gets an object of its type named
/// after the field.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The twenty levels by id, as the scene's inspector sets them: class, seats, rowers ("all" or
    /// names), par and, for the timed levels, the time par.
    /// </summary>
    public static readonly string[] Levels =
    {
        "PuzzleFarmerWolfCatMouse 2 farmer 7",
        "PuzzleManGorillasWolfCatMouse 3 zookeeper 7",
        "PuzzleGorillasAndHumans 2 all 11",
        "PuzzleBakersDonutsThiefAndPolice 2 redBaker,blueBaker,thief,police 17",
        "PuzzleJealousHusbands 3 all 9",
        "PuzzleFamilyAndFisherman 2 all 13",
        "PuzzleHumansWolvesAndGorilla 2 human1,human2,human3,gorilla 13",
        "PuzzleGoneIn18 2 all 5 18",
        "PuzzleBakerCatMice 3 chef1 9",
        "PuzzleThreeJealousHusbands 2 all 11",
        "PuzzleManDogCatsMice 3 man 7",
        "PuzzleFamilyWeights 2 all 9",
        "PuzzleThreeBakersDonuts 3 redBaker,blueBaker,greenBaker 9",
        "Puzzle3Dogs3Cats 2 all 13",
        "PuzzleManGorillaBoyCatMouse 2 zookeeper,boy 9",
        "PuzzleGoneIn30 2 all 7 30",
        "PuzzleBakersDogCatFish 3 redBaker,blueBaker 15",
        "PuzzleTwoFamilies 2 firstFather,secondFather 9",
        "PuzzleZookeepersGorillasChefsDonuts 3 redBaker,blueBaker,zookeeper1,zookeeper2 7",
        "PuzzleThreeThieves 2 manBig,manMed,manSmall 13",
    };

    /// <summary>
    /// Set anew by each BuildGame: guiAtlas for GUI sprites and rule frames, levelAtlas for level
    /// pieces, and font for texts.
    /// </summary>
    static Material guiAtlas, levelAtlas, font;

    public static void Register()
    {
        // Only the builders are recorded here; each one runs when the Engine loads its scene.
        Engine.RegisterScene(0, BuildPreloader);
        Engine.RegisterScene(1, BuildGame);
    }

    static void BuildPreloader()
    {
        Camera camera = NewCamera("Main Camera", 320);
        // The MainCamera tag is what Camera.main finds, and GamePlayer uses Camera.main to place
        // its touches.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<OrientationForceLandscape>();
        Add<SplashLoader>("SplashLoader");
        Preloader preloader = Add<Preloader>("Preloader");
        preloader.waitTime = 0.5f;
        preloader.levelLoadCode = 1;
    }

    static void BuildGame()
    {
        guiAtlas = new Material("GUIAtlas");
        levelAtlas = new Material("LevelAtlas");
        font = new Material("GameFont");

        NewCamera("Main Camera", 320).gameObject.tag = "MainCamera";
        // The GUI camera has twice the main camera's orthographic size, 640 against 320, and
        // carries no tag.
        Camera guiCamera = NewCamera("GUI Camera", 640);
        guiCamera.gameObject.AddComponent<GuiCameraSizer>();
        guiCamera.gameObject.AddComponent<GuiCameraEnabler>();

        GameOptions options = Add<GameOptions>("GameOptions");
        // Flurry and Fyber logging are on only when Engine.Log is something other than
        // TextWriter.Null, as the --log option sets it.
        options.dbgLogFlurry = options.dbgLogFyber = Engine.Log != System.IO.TextWriter.Null;
        Music music = Add<Music>("Music");
        music.gameObject.AddComponent<AudioSource>();
        music.musicClips = new[] { new AudioClip("music1", 120), new AudioClip("music2", 120) };
        SFX sfx = Add<SFX>("SFX");
        sfx.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field of SFX gets a clip named after that field.
        foreach (FieldInfo f in typeof(SFX).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sfx, new AudioClip(f.Name, 1));
        Add<Flurry>("Flurry");
        Add<UniversalSpriteAtlasLoader>("UniversalSpriteAtlasLoader");
        Add<UniversalSpriteTextSizer>("UniversalSpriteTextSizer");
        Add<OrientationAutoLandscape>("OrientationAutoLandscape");

        RateThisApp rateThisApp = Add<RateThisApp>("RateThisApp");
        rateThisApp.appBundle = "com.example.rivercrossing";
        rateThisApp.minRequiredLaunches = 2;
        rateThisApp.minRequiredSessions = 1;
        // Fill runs after the hand-set fields, and it leaves them alone because it fills only
        // nulls.
        Fill(rateThisApp, rateThisApp.transform);

        ExitButton exitButton = Add<ExitButton>("ExitButton");
        exitButton.soundFXManager = sfx;
        Fill(exitButton, exitButton.transform);
        Add<DbgOnGUI>("DbgOnGUI").exitButton = exitButton;

        DevToolSwapSpriteAtlasTextures atlasTool = Add<DevToolSwapSpriteAtlasTextures>("DevToolSwapSpriteAtlasTextures");
        atlasTool.materials = new[] { guiAtlas, levelAtlas };
        atlasTool.generatedAtlases = new[] { new Texture { name = "GUIAtlas", width = 2048, height = 2048 }, new Texture { name = "LevelAtlas", width = 2048, height = 2048 } };
        DevToolSwapSpriteTextTextures textTool = Add<DevToolSwapSpriteTextTextures>("DevToolSwapSpriteTextTextures");
        textTool.materials = new[] { font };
        textTool.textures = new[] { new Texture { name = "GameFont", width = 512, height = 512 } };

        SimpleSprite background = (SimpleSprite)Make(typeof(SimpleSprite), "background", null);
        background.gameObject.AddComponent<SimpleSpriteResizer>();

        GUIManager gui = Add<GUIManager>("GUIManager");
        LevelGalleryDial dial = gui.gameObject.AddComponent<LevelGalleryDial>();
        gui.guiCamera = guiCamera;
        gui.sfx = sfx;
        gui.rateThisApp = rateThisApp;
        // Deactivating this holder leaves every level built under it inactive; the rules holder
        // stays active.
        gui.inactiveRules = new GameObject("inactiveRules").transform;
        gui.inactivePuzzles = new GameObject("inactivePuzzles").transform;
        gui.inactivePuzzles.gameObject.SetActive(false);
        // The levels are built before Fill(gui), so levelPuzzles is already set and Fill leaves it
        // alone. Each row's index becomes its id, 0 to 19.
        gui.levelPuzzles = Levels.Select((row, id) => BuildLevel(id, row.Split(' '), gui.inactivePuzzles, gui.inactiveRules)).ToArray();
        Fill(gui, gui.transform);
        // Fill placed these panels wherever its field order put them. The common menu and rule
        // violation panels move under panelManager2, and the earn-coins panel moves under
        // panelManager5.
        gui.menuCommonPanel.transform.parent = gui.panelManager2.transform;
        gui.ruleViolationPanel.transform.parent = gui.panelManager2.transform;
        gui.earnCoinsPanel.transform.parent = gui.panelManager5.transform;
        // The chained assignment sets pauseMenuBG's parent to the GUIManager, then sets menuBG's
        // parent to the same transform.
        gui.menuBG.transform.parent = gui.pauseMenuBG.transform.parent = gui.transform;
        gui.slideToPlayBtn.transform.localPosition = new Vector3(-300, -200, 0);
        for (int i = 1; i <= 5; i++)
        {
            // Each price button and hint text goes under the hint button with the same number, 1
            // to 5.
            Under(gui, "buy" + i + "HintPriceBtn", "buy" + i + "HintBtn");
            Under(gui, "buy" + i + "HintTxt", "buy" + i + "HintBtn");
        }
        // rulesFrames, rulesTexts and rulesContainers each have six slots when Fill made them, so
        // text i and container i sit in frame i.
        for (int i = 0; i < gui.rulesFrames.Length; i++)
        {
            gui.rulesTexts[i].transform.parent = gui.rulesFrames[i].transform;
            gui.rulesContainers[i].transform.parent = gui.rulesFrames[i].transform;
        }

        // These are set before Fill so they stay. The dial's other empty fields are made under the
        // level select panel.
        dial.guiManager = gui;
        dial.levelSelectPanel = gui.levelSelectPanel;
        Fill(dial, gui.levelSelectPanel.transform);
        // levelBtns has one button per level when Fill made it. Each button is sized 300 by 300,
        // moved into the dial's container and given its lock button as a child.
        for (int i = 0; i < dial.levelBtns.Length; i++)
        {
            dial.levelBtns[i].transform.parent = dial.containerGO.transform;
            dial.levelBtns[i].SetSize(300, 300);
            dial.levelLockBtns[i].transform.parent = dial.levelBtns[i].transform;
        }
    }

    /// <summary>
    /// The row words are class, seats, rowers, par and an optional time par. "PuzzleGoneIn18 2 all
    /// 5 18" gives a two-seat vehicle anyone may row, par 5, and a TimeTaken challenge with time
    /// par 18.
    /// </summary>
    static Puzzle BuildLevel(int id, string[] row, Transform inactivePuzzles, Transform inactiveRules)
    {
        // The class is looked up by name in Puzzle's assembly.
        Type type = typeof(Puzzle).Assembly.GetType(row[0]);
        GameObject level = new GameObject(row[0]);
        level.transform.parent = inactivePuzzles;
        Puzzle puzzle = (Puzzle)level.AddComponent(type);
        puzzle.id = id;
        puzzle.par = int.Parse(row[3]);
        if (row.Length > 4)
        {
            puzzle.Challenge = Puzzle.ChallengeType.TimeTaken;
            puzzle.totalTimePar = int.Parse(row[4]);
        }

        puzzle.foreshore = NewZone<Zone>("foreshore", Zone.Code.ForeShore, level.transform);
        puzzle.farshore = NewZone<Zone>("farshore", Zone.Code.FarShore, level.transform);
        Vehicle vehicle = puzzle.vehicle = NewZone<Vehicle>("vehicle", Zone.Code.Vehicle, level.transform);
        int seats = int.Parse(row[1]);
        // Seats are centred on the vehicle, 30 apart: two seats sit at -15 and 15, three at -30, 0
        // and 30.
        vehicle.seatPositions = Enumerable.Range(0, seats).Select(k => new Vector3((k - (seats - 1) / 2f) * 30, 0, 0)).ToArray();
        // The vehicle docks at x -150 on the near shore and at 150 on the far shore.
        vehicle.foreshorePos = new Vector3(-150, -50, 0);
        vehicle.farshorePos = new Vector3(150, -50, 0);
        vehicle.gameObject.AddComponent<UIButton>();
        vehicle.gameObject.AddComponent<Renderer>().sharedMaterial = levelAtlas;
        new GameObject("wake").AddComponent<ParticleSystem>().transform.parent = vehicle.transform;

        // Each entity has its own spot on each shore, left to right in the order the class declares them.
        int spot = 0;
        List<PuzzleRule> rules = new List<PuzzleRule>();
        // Only fields declared on the level class itself are taken, so Puzzle's own references,
        // such as the three vehicle rules below, are made separately.
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(f => f.MetadataToken))
        {
            if (f.FieldType == typeof(Entity))
            {
                Entity entity = (Entity)Make(typeof(Entity), f.Name, puzzle.foreshore.transform);
                entity.gameObject.AddComponent<UIButton>();
                Renderer renderer = entity.gameObject.AddComponent<Renderer>();
                renderer.sharedMaterial = levelAtlas;
                entity.gameObject.tag = "JITTexture";
                // "all" lets every entity row. Otherwise the name must appear in the comma list,
                // so zookeeper,boy makes just those two rowers.
                entity.canOperateVehicle = row[2] == "all" || row[2].Split(',').Contains(f.Name);
                // Spots are 30 apart: the third entity, spot 2, stands at x -480 on the near shore
                // and at 300 on the far one.
                entity.foreShorePosition = new Vector3(-540 + 30 * spot, 0, 0);
                entity.farShorePosition = new Vector3(240 + 30 * spot, 0, 0);
                if (puzzle.Challenge == Puzzle.ChallengeType.TimeTaken)
                    entity.travelDuration = int.Parse(f.Name.Substring("person".Length));
                spot++;
                f.SetValue(puzzle, entity);
            }
            else if (f.FieldType == typeof(PuzzleRule))
            {
                rules.Add(NewRule(f.Name, inactiveRules));
                f.SetValue(puzzle, rules[rules.Count - 1]);
            }
        }
        puzzle.ruleVehicleOperator = NewRule("ruleVehicleOperator", inactiveRules);
        puzzle.ruleVehicleCapacity = NewRule("ruleVehicleCapacity", inactiveRules);
        puzzle.ruleVehicleEmpty = NewRule("ruleVehicleEmpty", inactiveRules);
        // A level that declares no rules of its own uses the capacity rule as its main rule list.
        puzzle.mainRules = rules.Count > 0 ? rules.ToArray() : new[] { puzzle.ruleVehicleCapacity };
        return puzzle;
    }

    /// <summary>A rule shows its field name less "rule", in words and capitals: ruleWolfVsCat shows WOLF VS CAT.</summary>
    static PuzzleRule NewRule(string field, Transform inactiveRules)
    {
        PuzzleRule rule = (PuzzleRule)Make(typeof(PuzzleRule), field, inactiveRules);
        // The regex puts a space where a lower-case letter meets a capital or a digit, and where a
        // digit meets a capital: ruleMan2Dogs would show MAN 2 DOGS.
        rule.ruleString = Regex.Replace(field.Substring("rule".Length), "(?<=[a-z])(?=[A-Z0-9])|(?<=[0-9])(?=[A-Z])", " ").ToUpper();
        // Each rule gets two frame children, FrameA at x -20 and FrameB at x 20, both 10 up.
        foreach (string frame in new[] { "FrameA", "FrameB" })
        {
            GameObject go = new GameObject(frame);
            go.transform.parent = rule.transform;
            go.transform.localPosition = new Vector3(frame == "FrameA" ? -20 : 20, 10, 0);
            go.AddComponent<Renderer>().sharedMaterial = guiAtlas;
        }
        return rule;
    }

    /// <summary>
    /// Sets each empty reference of the component as the inspector would: an object of the field's
    /// type named after the field, under parent; a panel goes under the component's first panel
    /// manager, and what follows it under the panel. Arrays get one a level, or one a rule slot.
    /// </summary>
    static void Fill(Component owner, Transform parent)
    {
        // panels is where panel fields go. It starts as the parent and becomes the first
        // UIPanelManager made, but only when the owner's own transform was passed in. The dial is
        // filled under the level select panel, so its panels never move.
        Transform panels = parent;
        // Only fields that are still null are filled, in the order reflection returns them.
        foreach (FieldInfo f in owner.GetType().GetFields().Where(f => f.GetValue(owner) == null))
        {
            Type type = f.FieldType;
            if (type.IsArray && Placeable(type.GetElementType()))
            {
                // Arrays whose names start with rules get six slots and all others get one per
                // level, 20. Elements are named after the field plus their index, levelBtns0 to
                // levelBtns19, and all go under the current parent.
                Array array = Array.CreateInstance(type.GetElementType(), f.Name.StartsWith("rules") ? 6 : Levels.Length);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Make(type.GetElementType(), f.Name + i, parent), i);
                f.SetValue(owner, array);
            }
            else if (Placeable(type))
            {
                object made = Make(type, f.Name, typeof(UIPanelBase).IsAssignableFrom(type) ? panels : parent);
                f.SetValue(owner, made);
                if (made is UIPanelManager && panels == owner.transform)
                    panels = ((Component)made).transform;
                // After a panel, later non-panel fields go under it until the next panel takes
                // over; the panels themselves keep going under the manager.
                if (made is UIPanelBase)
                    parent = ((Component)made).transform;
            }
        }
    }

    static bool Placeable(Type type)
    {
        // Only GameObjects and components can be placed; null fields of any other type stay null.
        return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
    }

    /// <summary>A new object of the type under parent; a sprite or a text gets a renderer with its material.</summary>
    static object Make(Type type, string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (type == typeof(GameObject))
            return go;
        Component c = go.AddComponent(type);
        // Texts get the font material and sprites get the GUI atlas; other components get no
        // renderer here.
        if (c is SpriteRoot || c is SpriteText)
            go.AddComponent<Renderer>().sharedMaterial = c is SpriteText ? font : guiAtlas;
        return c;
    }

    static void Under(Component owner, string child, string parent)
    {
        // Both names are public fields of the owner, looked up by name; the child moves under the
        // parent's transform.
        Component c = (Component)owner.GetType().GetField(child).GetValue(owner);
        c.transform.parent = ((Component)owner.GetType().GetField(parent).GetValue(owner)).transform;
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Camera NewCamera(string name, float size)
    {
        Camera camera = new GameObject(name).AddComponent<Camera>();
        camera.orthographicSize = size;
        // Every camera made here stands at z -10.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    static T NewZone<T>(string name, Zone.Code code, Transform level) where T : Zone
    {
        T zone = (T)Make(typeof(T), name, level);
        zone.code = code;
        return zone;
    }
}
