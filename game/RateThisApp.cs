using UnityEngine;
using System;

/// <summary>
/// Prompts for a store rating once launch, session, significant-event and day thresholds are met.
/// Counters are kept in HashPrefs twice, once across all versions and once for the current version;
/// only the current-version set gates the prompt.
/// </summary>
public class RateThisApp : MonoBehaviour
{
    public string appBundle;
    public string appId;
    public int minRequiredLaunches;
    public int minRequiredSessions;
    /// <summary>
    /// Compared against whole days elapsed since the current version's first use, so 0 allows a
    /// prompt on the first day.
    /// </summary>
    public int minRequiredDays = 0;
    public bool debug = false;
    public UIPanelManager panelManager;
    public UIPanel askToRatePanel;
    public UIButton rateNowBtn;
    public UIButton remindMeLaterBtn;
    public UIButton dontAskAgainBtn;

    /// <summary>
    /// Changing this string at startup of a new build makes OnApplicationPause reset every
    /// current-version counter and flag.
    /// </summary>
    public string version = "1.0";
    public int remindAgainInDays = 3;
    public int minRequiredSigEvents = 3;
    private string source = string.Empty;
    /// <summary>
    /// Empty, so automatic prompts from the counters record an empty source.
    /// </summary>
    private const string autoNagSource = "";
    private const string iOSAppStoreURL = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id={0}&at=YOUR_AFFILIATE_TOKEN";
    private const string iOSAppStoreURL7 = "itms-apps://itunes.apple.com/app/id{0}?at=YOUR_AFFILIATE_TOKEN";
    private const string androidAppStoreURL = "market://details?id={0}";
    private const string prefStringFirstVersion = "RTA_FirstVersion";
    private const string prefStringAllVersionsFirstUseYear = "RTA_AVFirstUseYear";
    private const string prefStringAllVersionsFirstUseMonth = "RTA_AVFirstUseMonth";
    private const string prefStringAllVersionsFirstUseDay = "RTA_AVFirstUseDay";
    private const string prefStringAllVersionsNumTimesAsked = "RTA_AVNumTimesAsked";
    private const string prefStringAllVersionsNumTimesRated = "RTA_AVNumTimesRated";
    private const string prefStringAllVersionsDontAskAgain = "RTA_AVDontAskAgain";
    private const string prefStringAllVersionsNumLaunches = "RTA_AVNumLaunches";
    private const string prefStringAllVersionsNumSessions = "RTA_AVNumSessions";
    private const string prefStringAllVersionsNumSigEvents = "RTA_AVNumSigEvents";
    private const string prefStringCurrentVersion = "RTA_CurrentVersion";
    private const string prefStringCurrentVersionFirstUseYear = "RTA_CVFirstUseYear";
    private const string prefStringCurrentVersionFirstUseMonth = "RTA_CVFirstUseMonth";
    private const string prefStringCurrentVersionFirstUseDay = "RTA_CVFirstUseDay";
    private const string prefStringCurrentVersionNumTimesAsked = "RTA_CVNumTimesAsked";
    private const string prefStringCurrentVersionHasBeenRated = "RTA_CVHasBeenRated";
    private const string prefStringCurrentVersionDontAskAgain = "RTA_CVDontAskAgain";
    private const string prefStringCurrentVersionNumLaunches = "RTA_CVNumLaunches";
    private const string prefStringCurrentVersionNumSessions = "RTA_CVNumSessions";
    private const string prefStringCurrentVersionNumSigEvents = "RTA_CVNumSigEvents";
    private const string prefStringCurrentVersionLastAskedYear = "RTA_CVLastAskedYear";
    private const string prefStringCurrentVersionLastAskedMonth = "RTA_CVLastAskedMonth";
    private const string prefStringCurrentVersionLastAskedDay = "RTA_CVLastAskedDay";

	/// <summary>
	/// Unity calls this with false just after Awake and when the app resumes; each counts a session.
	/// The first-use and version checks run here, before Start counts the launch.
	/// </summary>
	private void OnApplicationPause(bool b)
    {
        if (!b)
        {		    
			// Resumption.
			// Track number of app sessions.
			
			// If we don't have any record of the first use of any version, then interpret
			// this as the user installing and running this version for the first time.
			string s = MelraLia.HashPrefs.GetString(prefStringFirstVersion, string.Empty);
			// An empty first-version entry is taken to mean a fresh install; the all-versions
			// dates are written once and not overwritten later.
			if(s == string.Empty)
			{
				RecordFirstVersionValues();
			}
			
			// If we don't have any record of the current version, then interpret this 
			// as the user upgrading to this version from an older version or being the
			// first version that this feature has been integrated into.
			string c = MelraLia.HashPrefs.GetString(prefStringCurrentVersion, string.Empty);
			// Any mismatch resets, including a downgrade or a build without a stored version, not
			// only an upgrade.
			if(c != version)
			{
				ResetCurrentVersionValues();
			}
			
			// Passing false means resuming never shows the panel by itself; only launches and
			// significant events can trigger it automatically.
			IncrementSessionCounter(false);
            } 
		else 
        {			
			// Being sent to the background.
		}
    }

    /// <summary>
    /// Each Start counts as one launch and may show the panel straight away if the conditions are
    /// already met.
    /// </summary>
    void Start()
    {
        // The counter is bumped before the button delegates are set, so a panel brought in here
        // has buttons that only respond once the delegates below are attached.
        IncrementLaunchCounter(true);
        rateNowBtn.SetInputDelegate(RateNowButtonDelegate);
        remindMeLaterBtn.SetInputDelegate(RemindMeLaterButtonDelegate);
        dontAskAgainBtn.SetInputDelegate(DontAskAgainButtonDelegate);
    }

    // Public Member Functions
	// ======================================================
	
	/// Accessor for the source parameter that was used with the most recent call to RateApp(),
	/// AskForRating(), IncrementSignificantEventCounter(), IncrementLaunchCounter(), or
	/// IncrementSessionCounter() (if auto nagging is turned on).
	/// @return A string parameter that may be used by developer applications to identify the
	///         source of the rating event (i.e. the call to RateApp() or AskForRating()) for
	///         purposes of Flurry event tracking.  If no call to any of the aforementioned
	///         methods has occurred yet, this method will return an empty string.  Note that
	///         RateApp() may be called in scripts other than the one that called AskForRating()
	///         in the first place.
	public string GetSource()
	{
	    return source;
	}

	/// Accessor for the app version at first install.
    /// @return A string representng the version of the app when it was first installed.
	public string GetFirstVersion()
	{
		return MelraLia.HashPrefs.GetString(prefStringFirstVersion, version);
	}

	/// Accessor for the year of app installation across all versions.
    /// @return An integer representng the year of app installation.
	public int GetAllVersionsFirstUseYear()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsFirstUseYear, DateTime.Now.Year);
	}

	/// Accessor for the month of app installation across all versions.
    /// @return An integer representng the month of app installation.
	public int GetAllVersionsFirstUseMonth()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsFirstUseMonth, DateTime.Now.Month);
	}

	/// Accessor for the day of app installation across all versions.
    /// @return An integer representng the day of app installation.
	public int GetAllVersionsFirstUseDay()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsFirstUseDay, DateTime.Now.Day);
	}

	/// Accessor for the number of days the app across all versions has been installed.
    /// @return An integer representing the number of days the app across all versions has
    ///         been installed.
	public int GetAllVersionsNumDaysInstalled()
	{
		// If nothing is stored, the defaults are today's date, giving 0 days. The TimeSpan counts
		// whole days including today's time of day, e.g. first use on the 1st at midnight and now
		// on the 3rd at 18:00 gives 2.
		DateTime firstUse = new DateTime(GetAllVersionsFirstUseYear(), GetAllVersionsFirstUseMonth(), GetAllVersionsFirstUseDay());
		TimeSpan span = DateTime.Now.Subtract(firstUse);
		return span.Days;
	}

	/// Accessor for the number of times the user was asked to rate any version of the app.
    /// @return An integer representing the number of times the user was asked to rate any version of the app.
	public int GetAllVersionsNumTimesAsked()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumTimesAsked, 0);
	}

	/// Accessor for the number of times the user rated any version of the app.
    /// @return An integer representing the number of times the user rated any version of the app.
	public int GetAllVersionsNumTimesRated()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumTimesRated, 0);
	}

	/// Accessor for the flag representing whether the user specified not to ask them about
	/// rating the app at all.
    /// @return A boolean value indicating whether the user specified not to ask them about
    ///         rating the app at all.
	public bool GetAllVersionsDontAskAgain()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsDontAskAgain, 0) != 0;
	}

	/// Accessor for the number of times the user has launched any version of the app.
    /// @return An integer representing the number of times the user has launched any version of the app.
	public int GetAllVersionsNumLaunches()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumLaunches, 0);
	}

	/// Accessor for the number of times the user has started sessions of any version of the app.
    /// @return An integer representing the number of times the user has started sessions of any version of the app.
	public int GetAllVersionsNumSessions()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumSessions, 0);
	}

	/// Accessor for the number of significant events the user has experienced across all
	/// versions of the app.
    /// @return An integer representing the number of significant events the user has experienced
    ///         across all versions of the app.
	public int GetAllVersionsNumSigEvents()
	{
		return MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumSigEvents, 0);
	}

	/// Accessor for the currently defined version of the app.
    /// @return A string representing the currently defined version of the app.
	public string GetCurrentVersion()
	{
		return version;
	}

	/// Accessor for the year of app installation for the current version.
    /// @return An integer representng the year of app installation for the current version.
	public int GetCurrentVersionFirstUseYear()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseYear, DateTime.Now.Year);
	}

	/// Accessor for the month of app installation for the current version.
    /// @return An integer representng the month of app installation for the current version.
	public int GetCurrentVersionFirstUseMonth()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseMonth, DateTime.Now.Month);
	}

	/// Accessor for the day of app installation for the current version.
    /// @return An integer representng the day of app installation for the current version.
	public int GetCurrentVersionFirstUseDay()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseDay, DateTime.Now.Day);
	}

	/// Accessor for the number of days the app for the current version has been installed.
    /// @return An integer representing the number of days the app for the current version has
    ///         been installed.
	public int GetCurrentVersionNumDaysInstalled()
	{
		DateTime dateInstalled = new DateTime(GetCurrentVersionFirstUseYear(), GetCurrentVersionFirstUseMonth(), GetCurrentVersionFirstUseDay());
		TimeSpan span = DateTime.Now.Subtract(dateInstalled);
		return span.Days;
	}

	/// Accessor for the number of times the user was asked to rate the current version of the app.
    /// @return An integer representing the number of times the user was asked to rate the current version of the app.
	public int GetCurrentVersionNumTimesAsked()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumTimesAsked, 0);
	}

	/// Accessor for whether the user has rated the current version of the app.
    /// @return A boolean value indicating whether the user has rated the current version of the app.
	public bool GetCurrentVersionHasBeenRated()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionHasBeenRated, 0) != 0;
	}

	/// Accessor for the flag representing whether the user specified not to ask them about
	/// rating the current version of the app.
    /// @return A boolean value indicating whether the user specified not to ask them about
    ///         rating the current version of the app.
	public bool GetCurrentVersionDontAskAgain()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionDontAskAgain, 0) != 0;
	}

	/// Accessor for the number of times the user has launched the current version of the app.
    /// @return An integer representing the number of times the user has launched current version of the app.
	public int GetCurrentVersionNumLaunches()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumLaunches, 0);
	}

	/// Accessor for the number of times the user has started sessions of the current version of the app.
    /// @return An integer representing the number of times the user has started sessions of the current version of the app.
	public int GetCurrentVersionNumSessions()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSessions, 0);
	}

	/// Accessor for the number of significant events the user has experienced during install
	/// of the current version of the app.
    /// @return An integer representing the number of significant events the user has experienced
    ///         during install of the current version of the app.
	public int GetCurrentVersionNumSigEvents()
	{
		return MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSigEvents, 0);
	}

	/// Action method to be called when developers want to take the user to the app store regardless
	/// of whether we would have asked first or if the user specified to remind us later.
	/// @param src A string parameter that may be used by developer applications to identify the
	///            source of the rating event for purposes of Flurry event tracking.
	public void RateApp(string src)
	{
		source = src;

		// Counted on every call, so forcing RateApp repeatedly increments the all-versions count
		// each time, while the current-version flag just stays 1.
		int n = MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumTimesRated, 0);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsNumTimesRated, n + 1);

		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionHasBeenRated, 1);
		
		// Flushed before leaving for the store, since opening the URL can send the app to the
		// background.
		MelraLia.HashPrefs.Flush();
        
		Flurry.OnRateApp(this);

        // Only the Android market URL is used here, built from appBundle; appId and the iOS URL
        // formats are not read in this method.
        Application.OpenURL(string.Format(androidAppStoreURL, appBundle));		
	}

	/// Action method to be called when developers want to ask the user about rating the app, but may
	/// do so from anywhere in the app.
	/// @param src A string parameter that may be used by developer applications to identify the
	///            source of the rating event for purposes of Flurry event tracking.
	/// Remarks: Displays the ask-to-rate panel in response to calling this method.
	///          If the user says yes, the app store will open.
    public bool AskForRating(string src, bool force)
	{
		// If called at inappropriate times such as before we are ready to show it, we'll 
		// do nothing and return false to notify the caller that the panel was
		// not displayed.

		if(!force)
		{
			// With force true every gate is skipped, including already rated, don't ask again and
			// the remind interval.
			if(RatingConditionsAreMet() == false)
			{
				return false;
			}
		}

		// Stored before the panel shows so the Rate Now button can pass the same source on to
		// RateApp.
		source = src;

		// Record when we are asking for this version.
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedYear, DateTime.Now.Year);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedMonth, DateTime.Now.Month);
		// The last-asked date feeds the remindAgainInDays check on later calls.
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedDay, DateTime.Now.Day);

		// Increment the number of times we are asking for any version.
		int n = MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumTimesAsked, 0);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsNumTimesAsked, n + 1);

		// Increment the number of times we are asking for this version.
		n = MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumTimesAsked, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumTimesAsked, n + 1);

		MelraLia.HashPrefs.Flush();

        // Display the panel
        panelManager.BringIn(askToRatePanel);

		return true;
	}

	/// Method to be called to record a significant event the user experienced.  This method
	/// may be called from anywhere scripts inside the app are being run.
	/// @param canAskForRating Flag specifying whether AskForRating() may be called within
	///                        this method to ask the player about rating the app if all required
	///                        conditions have been met.  Certain conditions such as internet
	///                        reachability are still required in order to display the panel.
	public void IncrementSignificantEventCounter(bool canAskForRating)
	{
		// Significant events are shared across versions, so let's increment this counter in
		// our statistics across all versions first.  Note the current version-specific value
		// as well.
		int n = MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumSigEvents, 0);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsNumSigEvents, n + 1);

		n = MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSigEvents, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumSigEvents, n + 1);
		
		MelraLia.HashPrefs.Flush();

		if(canAskForRating == true)
		{
			// Counters are flushed first, so this call already sees the new significant-event
			// count.
			AskForRating(string.Empty, false);
		}
	}  

	// Private Member Functions
	// ======================================================
	
	/*! Records the launch count for all versions and the current version. */
	private void IncrementLaunchCounter(bool canAskForRating)
	{
		int n = MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumLaunches, 0);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsNumLaunches, n + 1);

		n = MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumLaunches, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumLaunches, n + 1);
		
		MelraLia.HashPrefs.Flush();

		if(canAskForRating == true)
		{
			AskForRating(string.Empty, false);
		}
	}

	/*! Records the session count for all versions and the current version. */
	private void IncrementSessionCounter(bool canAskForRating)
	{
		int n = MelraLia.HashPrefs.GetInt(prefStringAllVersionsNumSessions, 0);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsNumSessions, n + 1);

		n = MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSessions, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumSessions, n + 1);
		
		MelraLia.HashPrefs.Flush();

		if(canAskForRating == true)
		{
			AskForRating(string.Empty, false);
		}
	}

	/*! Returns true if all conditions have been met for enabling rating the app for the
	    current version. */
	private bool RatingConditionsAreMet()
	{		
		// Bypass any conditions that might be turned off for testing.
		if(debug == true)
		{
			// Debug skips every check, including internet reachability and the rated and don't-ask
			// flags.
			return true;
		}

		// Need a connection to the internet to open the proper app store.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("RatingConditionsAreMet is false because internetReachability is NotReachable.");
			return false;
		}

		// Don't ask if already rated.
		if(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionHasBeenRated, 0) != 0)
		{
			Debug.Log("RatingConditionsAreMet is false because already rated.");
			return false;
		}

		// Don't ask if don't want to be asked.
		if(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionDontAskAgain, 0) != 0)
		{
			Debug.Log("RatingConditionsAreMet is false because user said don't ask again.");
			return false;
		}

		// Check against configurable requirements.
		if(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumLaunches, 0) < minRequiredLaunches)
		{
			Debug.Log("RatingConditionsAreMet is false because app has not been launched enough.");
			return false;
		}
        
		if(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSessions, 0) < minRequiredSessions)
		{
			Debug.Log("RatingConditionsAreMet is false because app has not had enough sessions.");
			return false;
		}
        
		if(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionNumSigEvents, 0) < minRequiredSigEvents)
		{
			Debug.Log("RatingConditionsAreMet is false because user has not had enough significant events.");
			return false;
		}

		// Missing first-use entries default to today, giving 0 days elapsed.
		DateTime installed = new DateTime(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseYear, DateTime.Now.Year), MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseMonth, DateTime.Now.Month), MelraLia.HashPrefs.GetInt(prefStringCurrentVersionFirstUseDay, DateTime.Now.Day));
		TimeSpan span = DateTime.Now.Subtract(installed);
		if(span.Days < minRequiredDays)
		{
			Debug.Log("RatingConditionsAreMet is false because app has not been installed long enough (" + span.Days + " days).");
			return false;
		}

		// If this is not the first time we are asking then check the time frame in which
		// we are allowed to ask again.
		if(GetCurrentVersionNumTimesAsked() > 0)
		{
			// Must be allowed to ask for rating again at this time.  Each time we ask we 
			// will record the day that we ask.
			DateTime lastAsked = new DateTime(MelraLia.HashPrefs.GetInt(prefStringCurrentVersionLastAskedYear, 1), MelraLia.HashPrefs.GetInt(prefStringCurrentVersionLastAskedMonth, 1), MelraLia.HashPrefs.GetInt(prefStringCurrentVersionLastAskedDay, 1));
			TimeSpan lastAskedSpan = DateTime.Now.Subtract(lastAsked);
			// With remindAgainInDays 3, asked on the 1st, the panel is allowed again from the 4th.
			if(lastAskedSpan.Days < remindAgainInDays)
			{
				Debug.Log("RatingConditionsAreMet is false because asked too recently (" + lastAskedSpan.Days + " days ago).");
				return false;
			}
		}

		Debug.Log("RatingConditionsAreMet is true.");
		return true;
	}

	/*! Resets rating statistics for the current version. */
	private void ResetCurrentVersionValues()
	{
		// The version string is stored first, so the next resume sees a match and does not reset
		// again.
		MelraLia.HashPrefs.SetString(prefStringCurrentVersion, version);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionFirstUseYear, DateTime.Now.Year);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionFirstUseMonth, DateTime.Now.Month);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionFirstUseDay, DateTime.Now.Day);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumTimesAsked, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionHasBeenRated, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionDontAskAgain, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumLaunches, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumSessions, 0);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionNumSigEvents, 0);
		// Year 1, month 1, day 1 is the earliest valid DateTime and means never asked for this
		// version.
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedYear, 1);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedMonth, 1);
		MelraLia.HashPrefs.SetInt(prefStringCurrentVersionLastAskedDay, 1);
		MelraLia.HashPrefs.Flush();
	}

	/*! Records the version of the app and the date that it was first used on the device. */
	private void RecordFirstVersionValues()
	{
		// Not flushed here; OnApplicationPause always calls IncrementSessionCounter afterwards,
		// which flushes.
		MelraLia.HashPrefs.SetString(prefStringFirstVersion, version);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsFirstUseYear, DateTime.Now.Year);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsFirstUseMonth, DateTime.Now.Month);
		MelraLia.HashPrefs.SetInt(prefStringAllVersionsFirstUseDay, DateTime.Now.Day);
	}

    void RateNowButtonDelegate(ref POINTER_INFO ptr)
	{
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Passes the source stored by the AskForRating call that brought in this panel.
            RateApp(source);
            panelManager.Dismiss();
        }
	}

	void RemindMeLaterButtonDelegate(ref POINTER_INFO ptr)
	{
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
		    // Allow us to ask them again later this session.
		    MelraLia.HashPrefs.SetInt(prefStringCurrentVersionDontAskAgain, 0);
		    MelraLia.HashPrefs.Flush();
            panelManager.Dismiss();
        }
	}

	void DontAskAgainButtonDelegate(ref POINTER_INFO ptr)
	{
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
    		// Don't ask them again.
            MelraLia.HashPrefs.SetInt(prefStringAllVersionsDontAskAgain, 1);
            MelraLia.HashPrefs.SetInt(prefStringCurrentVersionDontAskAgain, 1);
            MelraLia.HashPrefs.Flush();
            panelManager.Dismiss();
        }
	}
}
