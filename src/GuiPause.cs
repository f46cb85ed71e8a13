using UnityEngine;

/// <summary>
/// Handles the pause menu choices. Exit, restart and continue each reset timeScale to 1, restore
/// volume when effects are on and log the click. Then they return to the main menu, reload the
/// level or bring back the game panel, respectively.
/// </summary>
public class GuiPause : MonoBehaviour {
	
	public void Exit() {
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		GoogleAnaylitcs.TrackEvent("Clicks", "Pause menu", "Exit", App.numberOfDeathInLevel.ToString());
		AndroidAdMob.showFullPageBanner();
		App.LoadMainMenu();
	}
	
	public void Restart() {
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		GoogleAnaylitcs.TrackEvent("Clicks", "Pause menu", "Restart");
		App.isRestart = true;
		App.ReloadLevel();
		
	}
	
	public void Continue() {
		Time.timeScale = 1;
		if (UserPrefs.Effects) {
			AudioListener.volume = 1;
		}
		GoogleAnaylitcs.TrackEvent("Clicks", "Pause menu", "Continue");
		UIPanelManager.instance.BringInImmediate("Game");
	}
	
	protected void Update() {
		// Escape or Pause resumes play here, the same keys GuiGame uses to open this panel.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause)) {
			Continue();
		}
	}
	
	public void QUARORIO() {
		GoogleAnaylitcs.TrackEvent("Clicks", "Pause menu", "free games");

		FullScreenAd.openQUARORIOLink();
	}
}
