// Stand-in for the PlayAds SDK: no interstitials are shown, each call is logged.
using UnityEngine;

public enum PlayAdsInterstitialType
{
	Fullscreen
}

public static class PlayAdsSDK
{
	public static void Initialize(string appId, string secret)
	{
		Debug.Log("PlayAdsSDK.Initialize(" + appId + ", " + secret + ")");
	}

	public static void ShowInterstitial(PlayAdsInterstitialType type)
	{
		Debug.Log("PlayAdsSDK.ShowInterstitial(" + type + ")");
	}
}
