using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits waitTime seconds after Start, then loads the scene with build index levelLoadCode
/// asynchronously.
/// </summary>
public class Preloader : MonoBehaviour {

	public float waitTime;

	public int levelLoadCode;

	private float startTime;

	bool isLoading;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		isLoading = false;
		// Unload loader.  Can only make this call via non static monobehaviors attached to objects in scene, once wait disposes, destroys this instance
		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () {
		// The isLoading flag makes sure the load is started only once.
		if (isLoading)
			return;

		if (Time.time - startTime >= waitTime) {
			// Disabling the component stops Update, so the async load is never started a second
			// time.
			enabled = false;// disable this preloader
			isLoading=true;
			SceneManager.LoadSceneAsync(levelLoadCode);
		}
	}
}
