/*
 * Runs the game without a display, driven by text commands. The constructor resets the Engine,
 * registers the scenes from Scenes, loads scene 0 and runs one frame of FrameTime. Run splits a
 * command line. It turns press, tap and drag into pointer events sent straight to a visible
 * UIButton, and maps the other commands onto a key release, a GUI click, a wait or an application
 * message; most of them then advance one or more frames. Screen reads the live objects back as
 * text and empties the Engine's lists of opened URLs and started sounds, so calls alternate
 * between Run and Screen and each print covers only what happened since the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does for the game what Unity's player does: loads its scenes, runs frames at 30 a second of game
/// time and hands typed input to it; the screen it prints says what would show.
/// </summary>
public class GamePlayer
{
    /// <summary>
    /// Game time per frame, about 0.0333 s; every frame the player runs advances by exactly this
    /// much.
    /// </summary>
    public const float FrameTime = 1f / 30;

    public GamePlayer()
    {
        Engine.Reset();
        Scenes.Register();
        // Scene 0 is the preloader built by Scenes.BuildPreloader, with a wait of 0.5 s and level
        // code 1; one frame runs so that the first printed screen comes after a frame of it.
        Engine.LoadScene(0);
        Engine.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds divided by FrameTime, rounded: wait 0.5 runs 15 frames and
        // wait 2 runs 60. Zero or negative seconds run none, and the loop stops early once the
        // game has quit.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.HasQuit; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command line; returns what went wrong, or null.</summary>
    public string Run(string line)
    {
        // Splitting drops repeated spaces. rest is the trimmed text after the command word, so a
        // label may contain spaces: "click  New Game " gives rest "New Game".
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        // A blank line selects the empty case and falls through to the usage message.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "press":
            case "tap":
            case "drag":
                // Only the second word names the button, but the error message quotes all of rest.
                UIButton button = FindButton(words.Length > 1 ? words[1] : "");
                if (button == null)
                    return "no button " + rest + " on the screen";
                if (words[0] == "drag")
                {
                    float dx, dy;
                    // A drag needs exactly four words. Numbers parse with the invariant culture,
                    // so 1.5 reads the same under any locale.
                    if (words.Length != 4 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) || !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
                        return "drag NAME DX DY";
                    Drag(button, dx, dy);
                }
                else
                    Touch(button, words[0] == "press" ? POINTER_INFO.INPUT_EVENT.RELEASE : POINTER_INFO.INPUT_EVENT.TAP);
                // Returning here skips the shared frame below, because Send already ran one frame
                // per event: two for press or tap, twelve for drag.
                return null;
            case "key":
                if (rest != "escape")
                    return "key escape";
                Input.ReleaseKey(KeyCode.Escape);
                break;
            case "click":
                // The GUI draws before it answers a click: one more frame shows the result.
                GUI.Click(rest);
                Engine.Frame(FrameTime);
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    return "wait SECONDS";
                Wait(seconds);
                return null;
            case "pause":
            case "resume":
                // pause passes true and resume passes false; likewise focus passes true and
                // unfocus passes false.
                Engine.SendToAll("OnApplicationPause", words[0] == "pause");
                break;
            case "unfocus":
            case "focus":
                Engine.SendToAll("OnApplicationFocus", words[0] == "focus");
                break;
            case "quit":
                // quit advances no frame.
                Application.Quit();
                return null;
            default:
                return "commands: press NAME, tap NAME, drag NAME DX DY, key escape, click LABEL, wait SECONDS, pause, resume, unfocus, focus, quit";
        }
        // Shared by key, click, pause, resume, focus and unfocus; click therefore gets two frames
        // in all.
        Engine.Frame(FrameTime);
        return null;
    }

    static UIButton FindButton(string name)
    {
        // The first match in search order wins. A hidden button is passed over, so naming one
        // gives the no-button error.
        foreach (UIButton b in Object.FindObjectsOfType(typeof(UIButton)))
            if (b.name == name && !b.IsHidden())
                return b;
        return null;
    }

    static POINTER_INFO Pointer(UIButton button, POINTER_INFO.INPUT_EVENT evt, Vector3 origin, Vector3 at, Vector3 delta)
    {
        // origPos is where the press began, devicePos is where the pointer is now, and inputDelta
        // is its move since the last event.
        return new POINTER_INFO { evt = evt, origPos = origin, devicePos = at, inputDelta = delta, targetObj = button };
    }

    static void Send(UIButton button, POINTER_INFO ptr)
    {
        button.OnInput(ref ptr);
        // Each event is followed by its own frame, so the game reacts to a press before it
        // receives the release.
        Engine.Frame(FrameTime);
    }

    /// <summary>A press on the button, then a release or a tap where it was pressed.</summary>
    static void Touch(UIButton button, POINTER_INFO.INPUT_EVENT end)
    {
        // The press point is the button's world position put through the main camera.
        Vector3 at = Camera.main.WorldToScreenPoint(button.transform.position);
        Send(button, Pointer(button, POINTER_INFO.INPUT_EVENT.PRESS, at, at, Vector3.zero));
        Send(button, Pointer(button, end, at, at, Vector3.zero));
    }

    /// <summary>A press on the button, a drag of dx, dy pixels in ten steps, and a release.</summary>
    static void Drag(UIButton button, float dx, float dy)
    {
        Vector3 origin = Camera.main.WorldToScreenPoint(button.transform.position);
        // Each of the ten steps is a tenth of the move: drag X 100 -50 moves by 10, -5 per step
        // and releases at the origin plus 100, -50.
        Vector3 step = new Vector3(dx / 10, dy / 10, 0);
        Send(button, Pointer(button, POINTER_INFO.INPUT_EVENT.PRESS, origin, origin, Vector3.zero));
        for (int i = 1; i <= 10; i++)
            Send(button, Pointer(button, POINTER_INFO.INPUT_EVENT.DRAG, origin, origin + step * i, step));
        Send(button, Pointer(button, POINTER_INFO.INPUT_EVENT.RELEASE, origin, origin + step * 10, Vector3.zero));
    }

    /// <summary>What the screen shows now, and the addresses opened and sounds started since it was last printed.</summary>
    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        // The header gives the scene index, game time to one decimal, and ", quit" once the game
        // has quit.
        s.AppendLine(string.Format(CultureInfo.InvariantCulture, "== scene {0}, {1:0.0} s{2}", Engine.Scene, Time.time, Engine.HasQuit ? ", quit" : ""));
        // Objects whose names end in (Clone) are the copies made at run time.
        Line(s, "shown", Object.FindObjectsOfType(typeof(Transform)).Select(t => t.name).Where(n => n.EndsWith("(Clone)")));
        Line(s, "panels", Object.FindObjectsOfType(typeof(UIPanelManager)).Cast<UIPanelManager>().Where(m => m.CurrentPanel != null).Select(m => m.CurrentPanel.name));
        // Sprites inside a level are left out here; the level line and the tinted line report the
        // level's pieces instead.
        List<SpriteRoot> sprites = Object.FindObjectsOfType(typeof(SpriteRoot)).Cast<SpriteRoot>().Where(r => !r.IsHidden() && !InLevel(r)).ToList();
        Line(s, "buttons", sprites.Where(r => r is UIButton).Select(r => r.name));
        Line(s, "sprites", sprites.Where(r => !(r is UIButton)).Select(r => r.name));
        // Empty texts are skipped and line breaks are written as \n, so each text takes exactly
        // one line.
        foreach (SpriteText t in Object.FindObjectsOfType(typeof(SpriteText)))
            if (t.Text != "")
                s.AppendLine(t.name + ": " + t.Text.Replace("\n", "\\n"));
        Puzzle level = Object.FindObjectOfType(typeof(Puzzle)) as Puzzle;
        if (level != null)
        {
            // selectedEntity is private to GUIManager and is read by reflection; with nothing
            // selected the line shows -.
            object selected = typeof(GUIManager).GetField("selectedEntity", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType(typeof(GUIManager)));
            // The shores list their occupants by x position and the vehicle lists them by seat
            // number, in the order Names expects.
            s.AppendLine(string.Format("level {0} {1}: foreshore [{2}]  vehicle at {3} [{4}]  farshore [{5}]  selected {6}",
                level.id, Constants.GetLevelTitle(level.id), Names(level.foreshore.Occupants.OrderBy(e => e.foreShorePosition.x)), level.vehicle.shore.name,
                Names(level.vehicle.Occupants.OrderBy(e => e.GetVehicleSeatNumber())), Names(level.farshore.Occupants.OrderBy(e => e.farShorePosition.x)), selected == null ? "-" : ((Entity)selected).name));
            // Level buttons, entities or the vehicle, whose colour is no longer white.
            Line(s, "tinted", Object.FindObjectsOfType(typeof(UIButton)).Cast<UIButton>().Where(b => InLevel(b) && !b.color.Equals(Color.white)).Select(b => b.name));
        }
        if (FyberPlugin.Fyber.BannerShowing)
            s.AppendLine("banner ad at the top");
        Line(s, "gui", GUI.Drawn);
        Line(s, "opened", Engine.OpenedUrls);
        Line(s, "sounds", Engine.SoundsStarted);
        // These lists are emptied after printing, so the next Screen shows only new entries.
        Engine.OpenedUrls.Clear();
        Engine.SoundsStarted.Clear();
        return s.ToString();
    }

    static bool InLevel(Component c)
    {
        // Walks from the component up through its parents, itself included; a Puzzle anywhere on
        // the way makes it part of a level.
        for (Transform t = c.transform; t != null; t = t.parent)
            if (t.GetComponent<Puzzle>() != null)
                return true;
        return false;
    }

    /// <summary>Left to right: by their spots on a shore, by seat in the vehicle.</summary>
    static string Names(IEnumerable<Entity> entities)
    {
        return string.Join(" ", entities.Select(e => e.name));
    }

    static void Line(StringBuilder s, string label, IEnumerable<string> items)
    {
        // An empty list prints no line at all, so a missing label means nothing of that kind.
        if (items.Any())
            s.AppendLine(label + ": " + string.Join(" ", items));
    }
}
