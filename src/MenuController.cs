/*
 * Sets up the menu scene: it starts the menu music, clears any stored checkpoint and restores
 * normal time. It then follows the device's landscape orientation each frame and stops the music
 * when disabled.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public AudioClip music;
	
	// Use this for initialization
	protected void Start () {
		print(gameObject.name);
		useGUILayout = false;
	
		Music.PlayMusic(music);
        Controller.checkpointInfo = null;
        // MessageBox.Show sets the time scale to 0, so resetting it here keeps the menu from
        // starting frozen.
        Time.timeScale = 1f;
	}
    protected void Update() {
            // Only the two landscape readings change the screen; portrait, face-up and unknown
            // orientations leave it as it is.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                Screen.orientation = ScreenOrientation.LandscapeRight; 
    }
	

	protected void OnDisable() {
		Music.PlayMusic(null);
	}
}
