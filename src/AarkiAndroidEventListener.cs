/*
 * Handles Aarki Android balance callbacks. While enabled it listens to the manager's static
 * balance events. A positive remove-ads balance turns ad removal on. A free-levels balance sets
 * the unlocked level count and destroys both unlock-for-free buttons once it reaches
 * App.maxLevels.
 */
using UnityEngine;

public class AarkiAndroidEventListener : MonoBehaviour
{
    public UIButton mainUnlockForFree;
    public UIButton levelsUnlockForFree;
    private bool isRemoved = false;


	public AarkiAndroidEventListener ()
	{}

	void OnEnable()
	{
		AarkiAndroidManager.userBalanceRetrievedEvent += userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent += userBalanceFailedEvent;
	}
	
	/// <summary>
	/// Unsubscribing here matches OnEnable, so the static events stop calling a disabled or
	/// destroyed listener.
	/// </summary>
	void OnDisable()
	{
		AarkiAndroidManager.userBalanceRetrievedEvent -= userBalanceRetrievedEvent;
		AarkiAndroidManager.userBalanceFailedEvent -= userBalanceFailedEvent;
	}

	void userBalanceRetrievedEvent(string placementId, int balance)
	{
		Debug.Log("userBalanceRetrievedEvent. placementId: " + placementId + ", balance: " + balance);
		// Placement ids are matched by substring, so an id containing both tokens only reaches
		// this first branch.
		if(placementId.Contains ("YOUR_REMOVE_ADS_PLACEMENT_ID")) {
            if (balance > 0)
            {
                App.CurrentPackage.RemoveAds = true;
                Messenger.Invoke("RemoveAds");
            }

        } else if (placementId.Contains ("YOUR_FREE_LEVELS_PLACEMENT_ID")) {
            App.CurrentPackage.DownloadCount = balance;
            App.CurrentPackage.PassedLevel = App.CurrentPackage.DownloadCount;
            if (balance >= App.maxLevels)
            {
                this.removeFreeLevelsButton();
            }
        }
	}
	
	void userBalanceFailedEvent(string placementId, string error)
	{
		Debug.Log("userBalanceFailedEvent. placementId: " + placementId + ", error: " + error);
	}

    private void removeFreeLevelsButton()
    {
        // Unity's object truth test skips buttons that are unassigned or already destroyed.
        if (mainUnlockForFree)
            Destroy(mainUnlockForFree.gameObject);

        if (levelsUnlockForFree)
            Destroy(levelsUnlockForFree.gameObject);
                
    }
}
