// Stand-in for the AdMob Android plugin: banners and interstitials are not shown, each call is logged.
using UnityEngine;

public enum AdMobAndroidAd
{
	phone320x50,
	ADS_FACEBOOK
}

public enum AdMobAdPlacement
{
	topCenter,
	BOTTOM_CENTER
}

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Debug.Log("AdMobAndroid.init(" + publisherId + ")");
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMobAndroid.createBanner(" + type + ", " + placement + ")");
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMobAndroid.destroyBanner()");
	}

	public static void requestInterstital(string interstitialUnitId)
	{
		Debug.Log("AdMobAndroid.requestInterstital(" + interstitialUnitId + ")");
	}
}
