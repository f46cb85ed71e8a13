/*
 * Maps AdBanner show and hide onto loading and destroying a FacebookAds banner.
 */
using UnityEngine;

public class FacebookAdBanner : AdBanner {

	public override void show() {
		FacebookAds.loadBanner();
	}
	
	public override void hide() {
		FacebookAds.destroyBanner();
	}
	
}
