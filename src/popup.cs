/*
 * Counts Start calls in the AppUses preference and, on the sixth, shows a rating prompt once
 * through an Android Java plugin, passing the current activity and localised text.
 */
using UnityEngine;

public class popup : MonoBehaviour
{
	
	static AndroidJavaClass cls_Facade;
	
	
	public popup () 
	{
		
	}
	
	// Use this for initialization
	protected void Start () 
	{
		this.Invoke("show", 0.1f);
	}
	
	private void show() 
	{
		int appUses = PlayerPrefs.GetInt("AppUses", 0);
		
		// Calls one to five store the values 1 to 5; the call that reads 5 shows the prompt and
		// stores 6, which matches neither branch from then on.
		if (appUses == 5)
		{
			rateUs();
			PlayerPrefs.SetInt("AppUses", 6);
		}
		else if (appUses < 5)
		{
			++appUses;
			PlayerPrefs.SetInt("AppUses", appUses);
		}
	}
		
		
		private void rateUs() 
	    {
			
			cls_Facade = new AndroidJavaClass("com.quaravo.RateUsPlugIn.RateUSPlugInActivity");

		    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    	cls_Facade.CallStatic("popup",currentActivity,"market://details?id=com.prilelor.trialx2_gl2_demo",Strings.Get("If you enjoy using Trial Extreme 2 please take a moment to rate it. Thanks for your support!"),Strings.Get("Rate Trial Extreme"),Strings.Get("Rate now"),Strings.Get("No, thanks"));
			
	    }
}
