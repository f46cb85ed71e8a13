using UnityEngine;

/// <summary>
/// Shows the leaderboard button only while the player is signed in to Play Games, the inverse of
/// the sign-in button. It starts hidden and disabled and is rechecked every five seconds, first
/// after two, while enabled.
/// </summary>
public class HighScoreButton : MonoBehaviour {
	
	private UIButton button;
	private Vector3 originalPos;

	protected void Start() {
		useGUILayout = false;
		button = GetComponent<UIButton>();
		originalPos = transform.localPosition;
		// The button is hidden by moving it off-screen rather than deactivating it, so the
		// repeating check still runs and can reveal it.
		transform.localPosition = new Vector3(1000.0f,-1000.0f,1000.0f);
		button.enabled = false;
	}
	
	public void Execute() {
		GoogleAnaylitcs.pageView("/MainMenu/HighScore");
		GoogleAnaylitcs.trackButtonEvent("HighScore", "0");
		// Opens the leaderboard with the all-time scope after logging the press.
		PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime);
	}
	
	void checkStatus(){
		print ("!!!!!!!!!!!!! in checkStatus HighScoreButton");
		if (PlayGameServices.isSignedIn()){
			transform.localPosition = originalPos;
			button.enabled = true;	
		}else{
			transform.localPosition = new Vector3(1000.0f,-1000.0f,1000.0f);
			button.enabled = false;
		}
	}
	
	protected void OnEnable(){
		print("!!!!!!!!!!!!! in OnEnable HighScoreButton");
		InvokeRepeating("checkStatus", 2.0f,5.0f);
	}
		
	protected void OnDisable(){
		print("!!!!!!!!!!!!! in OnDisable HighScoreButton");
		CancelInvoke("checkStatus");
	}

}
