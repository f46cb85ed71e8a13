/*
 * Routes the play action. With exactly one package, it selects that package, requests the user
 * balance, logs analytics and opens the levels panel directly. Otherwise it opens the package
 * chooser.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	public void Execute() {
		if(ProductInfo.Instance.packages.Length == 1) {
            App.CurrentPackageIndex = 0;
            AarkiManager.getUserBalance();
            GoogleAnaylitcs.trackButtonEvent("Play button", "0");
            GoogleAnaylitcs.pageView("/Levels");
			UIPanelManager.instance.BringIn("Levels");
		}
		else 
			UIPanelManager.instance.BringIn("Packages");
	}
}
