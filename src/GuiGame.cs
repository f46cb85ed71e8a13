using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Runs the in-game HUD: on enable it picks touch buttons or acceleration controls from the user
/// preference, shows the controller's elapsed time and removes the tutorial notes once play begins.
/// On two device models it hides the controls while navigation is reported hidden. Escape, Pause or
/// losing focus pauses by freezing time, lowering volume and bringing in the pause panel.
/// </summary>
public class GuiGame : MonoBehaviour {
	
	private static Texture2D tex;
	public UIPanel panel;
	
	public ControllerUI buttonsUI;
	public ControllerUI accelerationUI;
	
	public ControllerUI ui;
	public TextMesh timeText;
	public Controller controller;

	public Flash flashSource;
	
	public AudioClip flashClip;
	
	public UIButton screenshortButton;
	
	private bool canScreenshort = true;
	Vector3 cameraOrigin;
	
	bool hide = false;
	bool phoneSlided = false;
	bool paused = false;
	protected void Awake() {
		// The screenshot button's original position is saved before the button is moved
		// off-screen.
		cameraOrigin = screenshortButton.transform.localPosition;
		screenshortButton.transform.localPosition = new Vector3(1000, 1000, -1000);
	}
	
	protected void Start() {
		
	}
	
	protected void OnEnable(){
		// A zero-delay Invoke runs the control choice on a later frame instead of inside OnEnable.
		Invoke("updateButtons", 0);
		StartCoroutine(checkForPhoneSlidedStatus());
		StartCoroutine(hideElements());
		StartCoroutine(updateText());
		StartCoroutine(checkScreenshort());
	}
	
	/// <summary>
	/// Only the chosen control set stays active; the other set is deactivated along with its
	/// children.
	/// </summary>
	void updateButtons(){
		if (UserPrefs.Buttons) {
			ui = buttonsUI;
			accelerationUI.gameObject.SetActiveRecursively(false);
		} else {
			ui = accelerationUI;
			buttonsUI.gameObject.SetActiveRecursively(false);
		}
	}

	
	protected void OnDisable() {
		// Stopping every coroutine on disable lets OnEnable start each of them fresh whenever the
		// HUD is shown again.
		StopAllCoroutines();
	}
	
	protected void Screenshort() {
		if (canScreenshort) {
			StartCoroutine(screenshort());
		}
	}
	
	IEnumerator checkScreenshort(){
		screenshortButton.transform.localPosition = new Vector3(1000.0f,1000.0f,-1000.0f);
		yield return new WaitForEndOfFrame();
		while (true){
			yield return new WaitForSeconds(2.0f);
		}
	}
	
	protected IEnumerator screenshort() {
		yield break;
	}
	
	protected void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause)) {
			Pause();
		}

		if (Input.GetKeyDown(KeyCode.Tab)) {
			Screenshort();
		}
		
		if (UserPrefs.Buttons) {
			ui = buttonsUI;
			accelerationUI.gameObject.SetActiveRecursively(false);
		} else {
			ui = accelerationUI;
			buttonsUI.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Volume is lowered only when effects are enabled, and GuiPause restores it under the same
	/// condition. A timeScale of 0 freezes gameplay until a pause choice sets it back to 1.
	/// </summary>
	protected void Pause() {
		if (UserPrefs.Effects) {
			AudioListener.volume = 0.05f;
		}
		UIPanelManager.instance.BringInImmediate("GamePause");
		Time.timeScale = 0f;
	}
	
	IEnumerator updateText() {
		// Refreshes five times a second and ends once the text or the controller is gone; for
		// example, 12.345 is shown as "12.3 s".
		while (timeText && controller) {
			timeText.text = controller.distanceTime.ToString ("0.0") + " s";
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator checkForPhoneSlidedStatus() {
		// Only the two listed device models are handled; on any other model the coroutine ends
		// immediately.
		if (SystemInfo.deviceModel.Contains("R800") || SystemInfo.deviceModel.Contains("Z1i")) {
			// get nav capabilites
			AndroidJavaObject config = null;
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				config = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
			}
		    int navCapabilities = config.Get<int>("navigation");
		    // If the navigation value lacks this bit, the coroutine ends and no polling happens.
		    if ((navCapabilities & 0x0002) == 0) {
		    	yield break;
		    }
			
			while (true) {
				// Reads the value every two seconds. A value of 1 marks the phone as slided, and
				// the controls are shown only when the game is neither paused nor slided.
				int nav = config.Get<int>("navigationHidden");
				if (nav == 1) {
					phoneSlided = true;
				}
				else {
					phoneSlided = false;
				}
				ui.gameObject.SetActiveRecursively(!paused && !phoneSlided);
				yield return new WaitForSeconds(2);
			}
		}
	}
			
	/// <summary>
	/// Notes are removed at once if they were already hidden or the system language is not English.
	/// Otherwise, on the first level they stay until a touch, an arrow key or the joystick button,
	/// after a half-second wait. Later levels remove them on the first frame.
	/// </summary>
	IEnumerator hideElements() {
		if (hide) {
			foreach (Note note in panel.GetComponentsInChildren<Note>()) {
				Destroy(note.gameObject);
			}
			yield break;
		}
		if (Strings.GetSystemLanguage() != SystemLanguage.English) {
			foreach (Note note in panel.GetComponentsInChildren<Note>()) {
				Destroy(note.gameObject);
			}
			yield break;
		}
		if (App.CurrentLevelIndex == 0) {
			yield return new WaitForSeconds(0.5f);
		}
		while (true) {
			if (App.CurrentLevelIndex > 0 || Input.touchCount > 0 || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey("joystick button 3")) {
				foreach (Note note in panel.GetComponentsInChildren<Note>()) {
					Destroy(note.gameObject);
				}
				hide = true;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	
	
	/// <summary>
	/// Losing focus pauses the game, so returning to the app lands on the pause panel.
	/// </summary>
	protected void OnApplicationFocus(bool focus) {
		if (!focus) {
			Pause();
		}
	}
}
