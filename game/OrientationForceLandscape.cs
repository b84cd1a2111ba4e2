/*
 * Locks the screen to the landscape side the device is held in, using LandscapeLeft for any other
 * reported orientation.
 */
using UnityEngine;

public class OrientationForceLandscape : MonoBehaviour {
	void Awake () {
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		} else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		} else {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}
}
