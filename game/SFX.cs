using UnityEngine;

/// <summary>
/// Scene singleton that plays sound effect clips through a single AudioSource on the same object.
/// </summary>
public class SFX : MonoBehaviour
{
    public AudioClip ruleViolation;
    public AudioClip win;
    public AudioClip boardVehicle;
    public AudioClip leaveVehicle;
    public AudioClip shipVehicle;
    public AudioClip buttonPress;

    private static SFX s_Instance = null;
    private AudioSource myAudio;
	protected bool m_awake = false;
    
    /*! Accessor for the global singleton instance that may be used to
        access this object from all scripts, AI modules, world simulators, etc. */
	public static SFX instance {
		get {
			if ( s_Instance == null ) {
				// Runs Awake by hand on the found object so it is registered and holds its
				// AudioSource even if Unity has not yet called Awake.
				SFX tempRef = FindObjectOfType(typeof(SFX)) as SFX;
				if ( tempRef ) tempRef.Awake();
				s_Instance = tempRef;
				if ( s_Instance == null && Application.isEditor ) {
					Debug.LogError("Could not locate a SFX object.");
				}
			}
			return s_Instance;
		}
	}

    public static bool Exists()
    {
        if ( s_Instance == null ) {
            SFX tempRef = FindObjectOfType(typeof(SFX)) as SFX;
            if ( tempRef ) tempRef.Awake();
            s_Instance = tempRef;
        }
        return (s_Instance != null);
    }

    /*! \brief Callback method when object is destroyed. Sets global reference to null. */
    public void OnDestroy()
	{
		s_Instance = null;
	}

	/*! Awake() method that controls whether this is the root instance allowed or if this
	    should be destroyed. */
	public void Awake()
	{
		// Guards against a second run when Awake is called both by Unity and from instance or
		// Exists.
		if(m_awake == true)
		{
			return;
		}
		else
		{
			m_awake = true;
		}
		
		// The following code is for a singleton object.
		if ( s_Instance != null ) {
			// A duplicate only logs an error; it is not destroyed.
			Debug.LogError("You can only have one instance of this singleton object in existence.");
		}
		else {
	 		s_Instance = this;
		}

        myAudio = GetComponent<AudioSource>();
	}

    public void PlayRuleViolation()
    {
        Play(ruleViolation);
    }

    public void PlayWin()
    {
        Play(win);
    }

    public void PlayBoardVehicle()
    {
        Play(boardVehicle);
    }

    public void PlayLeaveVehicle()
    {
        Play(leaveVehicle);
    }

    public void PlayShipVehicle()
    {
        Play(shipVehicle);
    }

    public void PlayButtonPress()
    {
        Play(buttonPress);
    }

    private void Play(AudioClip clip)
    {
        if (enabled)
        {
            // One shared source means a new clip cuts off any clip still playing.
            myAudio.clip = clip;
            myAudio.Play();   
        }
    }
}
