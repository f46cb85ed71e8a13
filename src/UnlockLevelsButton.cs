/*
 * A main-menu unlock button that logs analytics, then asks whether to unlock levels. Yes opens the
 * offer wall; No returns to the main menu and opens the full game's store page. On start it
 * removes itself when the current package's download count is at least 39 and ads have been
 * removed.
 */
using UnityEngine;

public class UnlockLevelsButton : MonoBehaviour {

    protected void Execute()
    {
        GoogleAnaylitcs.trackButtonEvent("MainMenu unlocklvl button", "0");
        GoogleAnaylitcs.pageView("/UnlockLevelsMainMenu");
        BuyFreeMainMenuPanel.Find().Quest(Strings.Get("Unlock levels?"), delegate(bool res)
        {
            if (res)
            {
                GoogleAnaylitcs.trackButtonEvent("Aarki mainMenu level button", "0");
                AarkiManager.showOfferWall();
            }
            else
            {
                FullScreenAd.isShowingFullScreenAd = true;
                UIPanelManager.instance.BringIn("MainMenu");
                GoogleAnaylitcs.trackButtonEvent("FullGame mainMenu button", "0");
                Application.OpenURL("market://details?id=com.example.fullgame");
            }
        });
    }

    void Start()
    {
        // Both conditions must hold; e.g. 40 downloads with ads still on keeps the button.
        if (App.CurrentPackage.DownloadCount >= 39 && App.CurrentPackage.RemoveAds)
        {
            Destroy(gameObject);
        }
    }
}
