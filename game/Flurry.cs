/*
 * Wraps the analytics SDK with static methods that turn game events into named events carrying
 * string-valued parameter dictionaries. The component outlives scene loads, and a static flag lets
 * only the first Start begin a session. A level play is tracked as a timed "PlayLevel" event.
 * OnLevelStarted opens it with Completed=false. Either OnLevelCompleted ends it with
 * Completed=true and logs a summary event, or OnLevelAborted ends it without parameters and logs
 * the attempt count. Every level is reported as its number plus its title.
 */
using System;
using System.Collections.Generic;
using TORVONO;
using UnityEngine;

/**
 * Wrapper of the FlurryAnalytics SDK.
 * NOTE: this is a singleton but its ok because this thing ALWAYS exists for the entire life of this app!
 */
public class Flurry : MonoBehaviour
{
    // Hacky to ensure one Flurry session instantiation at start of app and during subsequent scene changes
    private static bool hasInitOnce = false;

    /// <summary>
    /// Keeps this object when scenes change, so one instance can last for the app's lifetime.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The flag is static, so it survives when another instance is created, for example by
        // loading a scene that holds a second copy; that instance skips StartSession, so a session
        // starts once per process.
        if (!hasInitOnce)
        {
            hasInitOnce = true;
            StartSession();
        }
    }

    public static void OnLevelStarted(int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        dict.Add("Completed", "false");
        // Passing true marks the event as timed, so the EndTimedEvent("PlayLevel") call in the
        // completed or aborted path closes it.
        Flurry.LogEvent("PlayLevel", dict, true);
    }

    public static void OnLevelCompleted(int level, int attempts, int numMoves, int numStars, bool didUseButtonControls, bool didUseDragControls, bool didUseTapControls)
    {
        Dictionary<string, string> dict;
        dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        dict.Add("Completed", "true");
        Flurry.EndTimedEvent("PlayLevel", dict);

        dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        // Integers become strings by concatenating with an empty string, since every parameter
        // value is a string.
        dict.Add("Attempts", "" + attempts);
        dict.Add("Moves", "" + numMoves);
        dict.Add("Stars", "" + numStars);

        // Picks one label for the mix of controls used, testing the three-way case first, then
        // pairs, then singles; e.g. buttons and tap without drag gives "ButtonsAndTap". If no
        // control was used, no Controls key is added.
        if (didUseButtonControls && didUseDragControls && didUseTapControls)
        {
            dict.Add("Controls", "ButtonsAndDragAndTap");
        }
        else if (didUseButtonControls && didUseDragControls)
        {
            dict.Add("Controls", "ButtonsAndDrag");
        }
        else if (didUseButtonControls && didUseTapControls)
        {
            dict.Add("Controls", "ButtonsAndTap");
        }
        else if (didUseDragControls && didUseTapControls)
        {
            dict.Add("Controls", "DragAndTap");
        }
        else if (didUseButtonControls)
        {
            dict.Add("Controls", "Buttons");
        }
        else if (didUseDragControls)
        {
            dict.Add("Controls", "Drag");
        }
        else if (didUseTapControls)
        {
            dict.Add("Controls", "Tap");
        }

        Flurry.LogEvent("CompletedLevel", dict, false);
    }

    public static void OnLevelAborted(int level, int attempts)
    {
        // Ends the timed event with no parameters, so an aborted play sends no Completed value.
        Flurry.EndTimedEvent("PlayLevel");
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        dict.Add("Attempts", "" + attempts);
        Flurry.LogEvent("AbortedLevel", dict, false);
    }

    public static void OnViewRules(int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        Flurry.LogEvent("ViewRules", dict, false);
    }

    public static void OnViewHelp(int level)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        Flurry.LogEvent("ViewHelp", dict, false);
    }

    public static void OnViewHint(int level, int extent)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Level", GetLevelString(level));
        dict.Add("Extent", "" + extent);
        Flurry.LogEvent("ViewHint", dict, false);
    }

    /// <summary>
    /// Events without data go through the one-argument LogEvent, which sends only the name.
    /// </summary>
    public static void OnViewMoreInfo()
    {
        Flurry.LogEvent("ViewMoreInfo");
    }

    public static void OnViewTwitter()
    {
        Flurry.LogEvent("ViewTwitter");
    }

    public static void OnViewFacebook()
    {
        Flurry.LogEvent("ViewFacebook");
    }

    public static void OnViewMoreInfoMoreGames()
    {
        Flurry.LogEvent("ViewMoreInfoMoreGames");
    }

    public static void OnViewWinMoreGames()
    {

        Flurry.LogEvent("ViewWinMoreGames");
    }
    public static void OnViewWebsite()
    {
        Flurry.LogEvent("ViewWebsite");
    }

    public static void OnShowRewardedVideo()
    {
        Flurry.LogEvent("ShowRewardedVideo");
    }

    public static void OnShowAdvert()
    {
        Flurry.LogEvent("ShowAdvert");
    }

    public static void OnRateApp(RateThisApp rta)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Source", rta.GetSource());
        dict.Add("FirstVersion", rta.GetFirstVersion());
        // Year is zero-padded to four digits and month to two, then joined; year 12 and month 3
        // give "001203".
        dict.Add("AllVersionsFirstUseYearMonth", string.Format("{0:D4}{1:D2}", rta.GetAllVersionsFirstUseYear(), rta.GetAllVersionsFirstUseMonth()));
        dict.Add("AllVersionsNumDaysInstalled", "" + rta.GetAllVersionsNumDaysInstalled());
        dict.Add("AllVersionsNumTimesAsked", "" + rta.GetAllVersionsNumTimesAsked());
        dict.Add("AllVersionsNumTimesRated", "" + rta.GetAllVersionsNumTimesRated());
        dict.Add("AllVersionsDontAskAgain", "" + rta.GetAllVersionsDontAskAgain());
        dict.Add("AllVersionsNumLaunches", "" + rta.GetAllVersionsNumLaunches());
        dict.Add("AllVersionsNumSessions", "" + rta.GetAllVersionsNumSessions());
        dict.Add("AllVersionsNumSigEvents", "" + rta.GetAllVersionsNumSigEvents());
        // Two events are sent: first counters across all versions, then the same kind of counters
        // for the current version only, both tagged with the same Source.
        Flurry.LogEvent("RateThisAppAll", dict, false);

        dict = new Dictionary<string, string>();
        dict.Add("Source", rta.GetSource());
        dict.Add("GetCurrentVersion", rta.GetCurrentVersion());
        dict.Add("GetCurrentVersionFirstUseYearMonth", string.Format("{0:D4}{1:D2}", rta.GetCurrentVersionFirstUseYear(), rta.GetCurrentVersionFirstUseMonth()));
        dict.Add("GetCurrentVersionNumDaysInstalled", "" + rta.GetCurrentVersionNumDaysInstalled());
        dict.Add("GetCurrentVersionNumTimesAsked", "" + rta.GetCurrentVersionNumTimesAsked());
        dict.Add("GetCurrentVersionNumLaunches", "" + rta.GetCurrentVersionNumLaunches());
        dict.Add("GetCurrentVersionNumSessions", "" + rta.GetCurrentVersionNumSessions());
        dict.Add("GetCurrentVersionNumSigEvents", "" + rta.GetCurrentVersionNumSigEvents());
        Flurry.LogEvent("RateThisAppCurrent", dict, false);
    }

    //////////////////////////////////////////
    // SDK METHODS
    //////////////////////////////////////////

    // Start the flurry session.
    private void StartSession()
    {
        // The SDK's debug logging follows the dbgLogFlurry option.
        FlurryAnalytics.Instance.SetDebugLogEnabled(GameOptions.instance.dbgLogFlurry);
        if (GameOptions.instance.dbgFlurryTestMode)
        {
            print("Starting Flurry Session using TEST MODE");
        }
        else
        {
            print("Starting Flurry Session using LIVE MODE");
        }
        print("Starting Flurry Session on Android");
        // Test mode switches both platforms' IDs together; the first argument takes the iPad ID
        // and the second the Android ID.
        FlurryAnalytics.Instance.StartSession(
            GameOptions.instance.dbgFlurryTestMode ? Constants.FLURRY_ID_IPAD_TEST : Constants.FLURRY_ID_IPAD_LIVE,
            GameOptions.instance.dbgFlurryTestMode ? Constants.FLURRY_ID_ANDROID_TEST : Constants.FLURRY_ID_ANDROID_LIVE,
            true);
    }

    // Log event with no parameters.
    private static void LogEvent(string eventName)
    {
        FlurryAnalytics.Instance.LogEvent(eventName);
    }

    // Log event with given parameters.
    private static void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed)
    {
        FlurryAnalytics.Instance.LogEventWithParameters(eventName, parameters, timed);
    }

    // Ends timed event.
    private static void EndTimedEvent(string eventName)
    {
        FlurryAnalytics.Instance.EndTimedEvent(eventName, null);
    }

    // Ends timed event.
    private static void EndTimedEvent(string eventName, Dictionary<string, string> parameters)
    {
        FlurryAnalytics.Instance.EndTimedEvent(eventName, parameters);
    }

    //---------- Private
    private static string GetLevelString(int level)
    {
        // Formats as number, space, title; level 3 with title T gives "3 T".
        return String.Format("{0} {1}", level, Constants.GetLevelTitle(level));
    }
}
