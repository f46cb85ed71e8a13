/*
 * Execute logs GoogleAnaylitcs events and asks a localised unlock question through BuyFreePanel; a
 * true answer only logs, while false brings in the MainMenu panel, sets
 * FullScreenAd.isShowingFullScreenAd and opens a store page.
 */
using UnityEngine;

public class UnlockLevelsButtonLevels : MonoBehaviour 
{
	public UnlockLevelsButtonLevels ()
	{
	}
	
	protected void Execute()
	{
		GoogleAnaylitcs.trackButtonEvent("Levels unlocklvl button","0");
		GoogleAnaylitcs.pageView("/UnlockLevelsLevels");
		System.Action<bool> cb = delegate(bool res) {
			if (res)
			{
				GoogleAnaylitcs.trackButtonEvent("Aarki levels level button","0");
			}
			else
			{
				UIPanelManager.instance.BringIn("MainMenu");
				FullScreenAd.isShowingFullScreenAd = true;
				GoogleAnaylitcs.trackButtonEvent("FullGame levels button","0");
				Application.OpenURL("market://details?id=com.prilelor.trialx2_gl2");					
			}
				
		};
		
		BuyFreePanel.Find().Quest(Strings.Get("Unlock levels?"), cb);
	
	}
}
