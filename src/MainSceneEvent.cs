/*
 * Sets up the main menu on scene start, then shows at most one follow-up prompt chosen by one-shot
 * App flags, clearing each flag when it is used. A demo build with showCallForAction set brings in
 * the call-for-action panel. Otherwise, if showPurchase is set, it asks whether to unlock levels
 * and opens either the offer wall or the full game's store page.
 */
using UnityEngine;

public class MainSceneEvent : MonoBehaviour {
	// Use this for initialization
	protected void Start () {	
		UIPanelManager.instance.BringIn("MainMenu");
        // The call-for-action panel wins over the purchase prompt; showPurchase is left set in
        // that case and is handled on a later start.
        if (ProductInfo.Instance.isDemo && App.showCallForAction) 
        {
            App.showCallForAction = false;
            UIPanelManager.instance.BringIn("CallForAction");
        }
        else
        {
            if (App.showPurchase)
            {
                App.showPurchase = false;
                // Yes opens the offer wall and No opens the store page, and each answer logs its
                // own button event first.
                BuyFreePanel.Find().Quest(Strings.Get("Unlock levels?"),delegate(bool res) { 
                    if (res)
                    {
                        GoogleAnaylitcs.trackButtonEvent("Aarki lockedLevelButton button", "0");
                        AarkiManager.showOfferWall();
                    }
                    else
                    {
                        FullScreenAd.isShowingFullScreenAd = true;
                        GoogleAnaylitcs.trackButtonEvent("FullGame link lockedLevelButton button", "0");
                        Application.OpenURL("market://details?id=com.example.fullgame");
                    }
                });
            }
            else
            {
                UIPanelManager.instance.BringIn("MainMenu");
            }
        }
	}
}
