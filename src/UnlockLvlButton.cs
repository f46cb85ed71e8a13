/*
 * A locked-level button that asks whether to unlock levels. Yes logs an event and opens the offer
 * wall. No marks a full-screen overlay as showing, logs an event and opens the full game's store
 * page.
 */
using UnityEngine;

public class UnlockLvlButton : MonoBehaviour {
    void Start()
    {
        useGUILayout = false;   
    }

    void Execute()
    {
        // Same question and branches as MainSceneEvent's purchase prompt, shown through the same
        // BuyFreePanel dialog.
        BuyFreePanel.Find().Quest(Strings.Get("Unlock levels?"), delegate(bool res)
        {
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
	
}
