using UnityEngine;
using System;

/// <summary>
/// Holds player progress and settings in HashPrefs; every setter flushes right away, so a write
/// reaches PlayerPrefs without waiting for quit or pause.
/// </summary>
public class GameOptions : MonoBehaviour
{
	#region Inspector Variables
	public bool dbgSkipStartScreen;
	public bool dbgSkipPuzzleIntro;
	public bool dbgInstantWin;
	public bool dbgFullHints;
	public bool dbgShowExitBtnInEditor;
	public bool dbgDisableAds;
	public bool dbgLogFyber;
	public bool dbgLogFlurry;
	public bool dbgFlurryTestMode;
	#endregion
	
	#region Member Variables
	/// <summary>
	/// Guards Awake, which can run twice: once from the instance getter or Exists and once from
	/// Unity.
	/// </summary>
	protected bool			m_awake = false;
	// The instance of the Singleton object.
    private static GameOptions s_Instance = null;
	#endregion


	// Prefs names
	private const string prefStringCoins = "C";
	
	private const string prefStringUseAudio = "Audio";

    private const string prefStringLevelStars = "Level-{0}";
	
	private const string prefStringLevelUnlocked = "LevelU-{0}";

    private const string prefStringSelectedLevel = "SelectedLevel";

	private const string emptyString = "";

	// Memory
	private int audioSetting = 1;


	public static GameOptions instance
	{
		get
		{
			// This will only be called once, the first time the object is accessed.
			if(s_Instance == null)
			{							
				// Lazy lookup for callers that run before this object's own Awake; it returns null
				// if no GameOptions is in the scene.
				GameOptions foundObj = FindObjectOfType(typeof(GameOptions)) as GameOptions;
				
				// If an object was found.
				if(foundObj!=null)
				{			
					// Call its Awake function so that we have our singleton set.
					foundObj.Awake();
				}				
				// If nothing was found this stays null, so the next access searches the scene
				// again.
				s_Instance = foundObj;
				
				if(s_Instance==null && Application.isEditor)
				{
					Debug.LogError("Could not locate a GameOptions.");
				}
				
			}
			return s_Instance;
		}
	}
	

	/// <summary>
	/// Same lookup as instance, but without the editor error, so callers can test for presence
	/// quietly.
	/// </summary>
	public static bool Exists()
	{
		if(s_Instance == null)
		{							
			GameOptions foundObj = FindObjectOfType(typeof(GameOptions)) as GameOptions;
				
			// If an object was found.
			if(foundObj!=null)
			{			
				// Call its Awake function so that we have our singleton set.
				foundObj.Awake();
			}				
			s_Instance = foundObj;		
			
		}
		return s_Instance != null;
	}

	public void OnDestroy()
	{
		// Cleared before flushing so later accesses search for a new object instead of using this
		// destroyed one.
		s_Instance = null;
		Flush();
	}
	
	public void Awake()
	{
		if (m_awake)
		{
			return;// this is not the first time, somehow! Bug!
		}
		m_awake = true;
		
		//  [SINGLETON SET]: When we are first loaded, set a static pointer to ourselves.
		//  If the GameObject containing this script is later destroyed 
		//  then this pointer added will be cleared. This way, the first time
		//  the gameObject is created, this singleton pointer will be set by 
		//  whatever object has this script attached to it.	
		if(GameOptions.s_Instance!=null)
		{
			// A second copy still reads prefs below, but instance keeps pointing at the first one.
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		}
		else
		{
			s_Instance = this;
		}
		
		UpdateMemoryFromPlayerPrefs();
	}

	public void Start()
	{
		if (dbgSkipStartScreen)
		{
			Debug.LogWarning("Warning: Debug setting dbgSkipStartScreen is on");
		}

		if (dbgSkipPuzzleIntro)
		{
			Debug.LogWarning("Warning: Debug setting dbgSkipPuzzleIntro is on");
		}
		
		if (dbgInstantWin)
		{
			Debug.LogWarning("Warning: Debug setting dbgInstantWin is on");
		}

		if (dbgFullHints)
		{
			Debug.LogWarning("Warning: Debug setting dbgFullHints is on");
		}
	}

	// 
	// Music Settings
	//
	public void UpdateMemoryFromPlayerPrefs()
	{
		// Audio is the only value kept in a field; the default 1 means audio is on for a fresh
		// install.
		this.audioSetting = MelraLia.HashPrefs.GetInt(GameOptions.prefStringUseAudio, this.audioSetting);// useAudio
	}
	
	public void Flush()
	{
		MelraLia.HashPrefs.Flush();
	}
	
	public void OnApplicationQuit()
	{
		Flush();
	}

	/// <summary>
	/// Losing focus and pausing both flush, so cached values reach disk before the process can be
	/// killed.
	/// </summary>
	public void OnApplicationFocus(bool f)
	{
		if (!f)
		{
			Flush();
		}
	}

	public void OnApplicationPause(bool f)
	{
		if (f)
		{
			Flush();
		}
	}
	

	//
	// Audio Settings
	//
	public bool IsAudioEnabled()
	{		
		// Any stored value other than 1 counts as off.
		return (this.audioSetting == 1);
	}

	public void SetAudioSetting( bool b )
	{
		this.audioSetting = (b ? 1 : 0);
		MelraLia.HashPrefs.SetInt(GameOptions.prefStringUseAudio,this.audioSetting);
		Flush();
	}

    //
    // Leveling System
    //
	public void SetPuzzleCompletedStars( int puzzleId, int nstars )
	{
		MelraLia.HashPrefs.SetInt(string.Format(prefStringLevelStars,puzzleId),nstars);
		Flush();
	}

	public int GetPuzzleCompletedStars( int puzzleId )
	{
		return MelraLia.HashPrefs.GetInt(string.Format(prefStringLevelStars,puzzleId),0);
	}
	
	//
	//  In-game Coins
	//

	// Set the coins in the game
	public void SetCoins(int c)
	{
		// Clamps at zero, so SubtractCoins can never leave a negative balance.
		if (c<0)
		{
			c = 0;
		}
		MelraLia.HashPrefs.SetInt(prefStringCoins, c);
		Flush();
	}

	// Get the coins in the game
	public int GetCoins()
	{
		// Falls back to Constants.DEFAULT_COINS until coins are first saved.
		return MelraLia.HashPrefs.GetInt(prefStringCoins, Constants.DEFAULT_COINS);
	}
	
	// Add to coins in the game
	public void AddCoins(int newCoins)
	{
		// Read then write with no upper bound; a very large total can overflow int and the clamp
		// then turns it into 0.
		this.SetCoins( this.GetCoins() + newCoins );
	}

	// Subtract from the coins in the game
	public void SubtractCoins(int subtractCoins)
	{
		this.SetCoins( this.GetCoins() - subtractCoins );
	}
	
	//
	// Puzzle Selection
	//
	public void SetPuzzleUnlocked( int puzzleId, bool isUnlocked )
	{
		MelraLia.HashPrefs.SetInt(string.Format(prefStringLevelUnlocked,puzzleId),(isUnlocked ? 1 : 0));
		Flush();
	}
	
    /// <summary>
    /// A level counts as unlocked if its flag is 1 or it already has at least one star, so clearing
    /// the flag never relocks a completed level.
    /// </summary>
    public bool IsPuzzleUnlocked( int puzzleId )
	{
		if (MelraLia.HashPrefs.GetInt(string.Format(prefStringLevelUnlocked,puzzleId),0)==1)
		{
			return true;
		}

        return GetPuzzleCompletedStars(puzzleId) > 0;
	}

    public int GetSelectedLevel()
    {
        return MelraLia.HashPrefs.GetInt(GameOptions.prefStringSelectedLevel, 0);// default to 0, which is the first level
    }

    public void SetSelectedLevel(int puzzleId)
    {
        MelraLia.HashPrefs.SetInt(GameOptions.prefStringSelectedLevel, puzzleId);
		Flush();
    }
}
