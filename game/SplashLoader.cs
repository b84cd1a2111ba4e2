/*
 * Picks one splash-screen prefab from Resources by the screen's landscape aspect ratio and
 * instantiates it at the origin during Awake.
 */
using UnityEngine;

public class SplashLoader : MonoBehaviour
{
	void Awake()
	{
        Object splashPrefab = null;

        // Bands are tested in ascending order, so the first bound reached wins: 4:3 (about 1.333)
        // takes the first branch, 3:2 (1.5) the second, and 16:9 (about 1.778) falls past 1.775
        // into the last.
        if (Constants.GetLandscapeAspectRatio() <= 1.34f)  // iPad special case
            splashPrefab = Resources.Load("Splash/SplashScreen-1024x768") as GameObject;
        else if (Constants.GetLandscapeAspectRatio() <= 1.5f)  // iPhone 1st Gen special case
        {
            if (Constants.GetLandscapeScreenWidth() <= 480f)
                splashPrefab = Resources.Load("Splash/SplashScreen-480x320") as GameObject;
            else
                splashPrefab = Resources.Load("Splash/SplashScreen-960x640") as GameObject; // iPhone 4
        }
        else if (Constants.GetLandscapeAspectRatio() <= 1.775f)  // iPhone 5 special case
            splashPrefab = Resources.Load("Splash/SplashScreen-1136x640") as GameObject;
        else // iPhone 6 special case
            splashPrefab = Resources.Load("Splash/SplashScreen-1136x640") as GameObject;
        
		Instantiate(splashPrefab, Vector3.zero, Quaternion.identity);
	}
}
