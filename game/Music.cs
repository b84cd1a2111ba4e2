using UnityEngine;

/// <summary>
/// Background music singleton: it plays clips in turn and stays quiet while an ad is playing.
/// </summary>
public class Music : MonoBehaviour
{
	#region Inspector Variables
	public AudioClip[] musicClips;
	#endregion
	
	#region Member Variables
	protected bool			m_awake = false;
	// The instance of the Singleton object.
    private static Music s_Instance = null;     
	#endregion
	
	private AudioSource myAudio;
	private int clipIndex;
	
	private bool adIsPlaying;
	
	public static Music instance
	{
		get
		{
			// This will only be called once, the first time the object is accessed.
			if(s_Instance == null)
			{							
				Music foundObj = FindObjectOfType(typeof(Music)) as Music;
				
				// If an object was found.
				if(foundObj!=null)
				{			
					// Call its Awake function so that we have our singleton set.
					foundObj.Awake();
				}				
				s_Instance = foundObj;
				
				if(s_Instance==null && Application.isEditor)
				{
					Debug.LogError("Could not locate a Music object.");
				}
				
			}
			return s_Instance;
		}
	}
	

	public static bool Exists()
	{
		if(s_Instance == null)
		{							
			Music foundObj = FindObjectOfType(typeof(Music)) as Music;
				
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

	public  void OnDestroy()
	{
		s_Instance = null;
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
		if(Music.s_Instance!=null)
		{
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		}
		else
		{
			s_Instance = this;
		}
		
		myAudio = GetComponent<AudioSource>();
		
		// Random starting index; Play adds one before its first clip, so the start is random
		// either way. An empty clip array breaks Play.
		clipIndex = UnityEngine.Random.Range(0, musicClips.Length);
	}
	
	public void Start()
	{
		// Checks every 5 seconds, so the next track can start up to 5 seconds after the last one
		// ends, or after audio is turned on.
		InvokeRepeating("CheckMusic",1.0f,5.0f);
	}
	
	private void CheckMusic()
	{
		// A paused AudioSource reports not playing, so adIsPlaying stops CheckMusic from replacing
		// the paused clip during an ad.
		if (GameOptions.instance.IsAudioEnabled() && !myAudio.isPlaying && !adIsPlaying)
		{
			Play();
		}
	}
	
	public void Play()
	{
		if (!myAudio.isPlaying)
		{
			clipIndex += 1;
			if (clipIndex >= musicClips.Length) {
				clipIndex = 0;
			}
			
			// Wraps back to 0 after the last clip.
			myAudio.clip = musicClips[clipIndex];
			myAudio.Play();
		}
	}
	
	public void Stop()
	{
		myAudio.Stop();
	}
	
	public void OnAdStarted()
	{
		adIsPlaying = true;
		// Pause only when audio is on, so a resume never starts music the player turned off.
		if (GameOptions.instance.IsAudioEnabled())
		{
			myAudio.Pause();
		}
	}
	
	public void OnAdFinished()
	{
		adIsPlaying = false;
		if (GameOptions.instance.IsAudioEnabled())
		{
			myAudio.UnPause();
		}
	}

}
