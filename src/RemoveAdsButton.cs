/*
 * Execute logs an analytics event and opens the remove-ads offer wall.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour {
	protected void Execute () {
        GoogleAnaylitcs.trackButtonEvent("RemoveAdsIcon button", "0");
        AarkiManager.showRemoveAdsWall();
	}
    
}
