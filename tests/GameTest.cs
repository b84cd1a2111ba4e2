using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORVONO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new game from the player's scenes, with a prefs file of its own, on a
/// 1136 x 640 screen that is online, and with no ads unless the test gives some.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GamePlayer player;
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        PlayerPrefs.FilePath = prefs;
        MelraLia.HashPrefs.DeleteAll();
        FyberPlugin.Fyber.TestFills.Clear();
        FlurryAnalytics.Instance.Events.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.width = 1136;
        Screen.height = 640;
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    /// <summary>Starts the player (again, as a new launch reading the prefs file anew), waits for the main menu and runs the commands.</summary>
    protected string Start(params string[] commands)
    {
        PlayerPrefs.FilePath = prefs;
        player = new GamePlayer();
        player.Wait(1);
        return Do(commands);
    }

    /// <summary>Runs the commands and returns the screen.</summary>
    protected string Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(player.Run(command));
        return player.Screen();
    }

    protected static T Find<T>() where T : Component
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    protected static GameOptions Options { get { return GameOptions.instance; } }
    protected static Puzzle Level { get { return Find<Puzzle>(); } }
    protected static List<FlurryEvent> Events { get { return FlurryAnalytics.Instance.Events; } }

    /// <summary>True when the screen shows the word: a panel, button, sprite or the like.</summary>
    protected static bool Shows(string screen, string word)
    {
        return screen.Split(new[] { ' ', '\n', '\r' }).Contains(word);
    }

    /// <summary>From the main menu: slides to play, selects the level on the dial and opens it.</summary>
    protected string OpenLevel(int id)
    {
        Do("drag slideToPlayBtn 620 0");
        string screen = Do("tap levelBtns" + id);
        return Shows(screen, "levelSelectPanel") ? Do("tap levelBtns" + id) : screen;
    }

    /// <summary>Plays crossings as the hint would, with taps and the ship button: board who is not aboard, ship, unload who does not go on.</summary>
    protected string Cross(List<Entity[]> steps)
    {
        for (int i = 0; i < steps.Count; i++)
        {
            foreach (Entity e in steps[i].Where(e => e.GetZone() != Level.vehicle))
                Do("tap " + e.name);
            Do("press shipItBtn");
            foreach (Entity e in Level.vehicle.Occupants.Where(e => i + 1 == steps.Count || !steps[i + 1].Contains(e)).ToArray())
                Do("tap " + e.name);
        }
        return Do();
    }
}
