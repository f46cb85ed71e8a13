/*
 * Each handler takes a string message, which only logFacebook uses. showDefaultBanner sets
 * isFBError and creates an AdMob banner at the bottom centre, showDefaultFullScreen shows the
 * default full-screen ad, and logFacebook sends the message as an analytics event.
 */
using UnityEngine;

public class FacebookAdManager : MonoBehaviour {

	public static bool isFBError = false;
	public void showDefaultBanner(string message){
		print("******************* showDefulatBannerAd *********************");

		isFBError = true;
		AdMobAndroid.createBanner(AdMobAndroidAd.ADS_FACEBOOK, AdMobAdPlacement.BOTTOM_CENTER);
	}
	
	public void showDefaultFullScreen(string message){
		print("******************* showDefulatFullScreenAd *********************");
		FullScreenAd.showDefaultFullScreen();
	}
	
	public void logFacebook(string message){
		GoogleAnaylitcs.TrackEvent("FaceBook Plugin", message, message, null);
		
		print("$$$$$$$ logFacebook " + message);
	}
}
