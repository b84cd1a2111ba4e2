using UnityEngine;

/// <summary>
/// Hides everything this camera renders for the first two frames, so GUI widgets are not drawn
/// before they finish setting up.
/// </summary>
public class GuiCameraEnabler : MonoBehaviour
{
  int i, cullingMask;

  private void Awake()
  {
    // record the original mask and disable rendering
	cullingMask = GetComponent<Camera>().cullingMask;
	// A mask of 0 culls every layer; the saved mask is restored in LateUpdate.
	GetComponent<Camera>().cullingMask = 0;
  }

  private void LateUpdate()
  {
    // after 2 frames, restore the original mask.
    // this gives a chance for GUI widgets to initialize
    if (++i < 2) return;
	GetComponent<Camera>().cullingMask = cullingMask;
    enabled = false;
  }
}
