/*
 * Hides the Play Games sign-in button while the player is signed in and shows it otherwise,
 * rechecking every five seconds while enabled. Pressing it logs analytics and starts
 * authentication.
 */
using UnityEngine;

public class GPlusButton : MonoBehaviour {
	private UIButton button;
	private Vector3 originalPos;

	protected void Start() {
		useGUILayout = false;
		button = GetComponent<UIButton>();
		originalPos = transform.localPosition;
		button.enabled = true;
	}
	
	public void Execute() {
		GoogleAnaylitcs.pageView("/MainMenu/Gplus");	
		GoogleAnaylitcs.trackButtonEvent("Gplus", "0");
		PlayGameServices.authenticate();
	}
	
	void checkStatus(){
		print ("!!!!!!!!!!!!! in checkStatus");
		if (PlayGameServices.isSignedIn()){
			// Moving far off-screen and disabling the button hides it without deactivating the
			// object, so the repeating check keeps running.
			transform.localPosition = new Vector3(1000.0f,-1000.0f,1000.0f);
			button.enabled = false;
		}else{
			transform.localPosition = originalPos;
			button.enabled = true;
		}
	}
	
	protected void OnEnable(){
		print("!!!!!!!!!!!!! in OnEnable");
		InvokeRepeating("checkStatus", 2.0f,5.0f);
	}
		
	protected void OnDisable(){
		print("!!!!!!!!!!!!! in OnDisable");
		CancelInvoke("checkStatus");
	}
}
