/*
 * Sets this camera's orthographic size to 640 when the landscape width-to-height ratio is at least
 * 1.5, otherwise to 768.
 */
using UnityEngine;

public class GuiCameraSizer : MonoBehaviour {

	private void Awake () 
	{
		// Resize this Camera based on aspectRatio
		float aspectRatio = Constants.GetLandscapeScreenWidth() / Constants.GetLandscapeScreenHeight();
		Debug.Log("AspectRatio="+aspectRatio);
		if (aspectRatio >= 1.5f)
		{
			GetComponent<Camera>().orthographicSize = 640;			
		}
		else
		{
			GetComponent<Camera>().orthographicSize = 768;			
		}
	}
	
}
