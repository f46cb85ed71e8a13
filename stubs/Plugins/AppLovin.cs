// Stand-in for the AppLovin Android SDK: no ads are shown, each call is logged.
using UnityEngine;

public static class AppLovin
{
	public static void SetSdkKey(string sdkKey)
	{
		Debug.Log("AppLovin.SetSdkKey(" + sdkKey + ")");
	}

	public static void InitializeSdk()
	{
		Debug.Log("AppLovin.InitializeSdk()");
	}

	public static void ShowInterstitial()
	{
		Debug.Log("AppLovin.ShowInterstitial()");
	}
}
