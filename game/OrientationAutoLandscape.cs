/*
 * Lets the screen auto-rotate between the two landscape orientations only, with both portrait
 * orientations turned off.
 */
using UnityEngine;

public class OrientationAutoLandscape : MonoBehaviour {
	void Awake () {
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
