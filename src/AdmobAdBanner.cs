/*
 * Shows a 320x50 AdMob phone banner at top center on Android; hide destroys it.
 */
using UnityEngine;

public class AdmobAdBanner: AdBanner {

	private string ID = "YOUR_ADMOB_AD_UNIT_ID";

	public AdmobAdBanner() {
	}
	
	public override void show() {
		AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50,AdMobAdPlacement.topCenter);
	}
	
	public override void hide() {
		AdMobAndroid.destroyBanner();
	}
}
