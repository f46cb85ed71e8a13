// Stand-in for the Google Play Game Services plugin: each call is logged; the player counts as signed in
// once authenticate() has been called, and nothing else signs in.
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	GPGLeaderboardTimeScopeAllTime
}

public static class PlayGameServices
{
	static bool signedIn;

	public static void Reset()
	{
		signedIn = false;
	}

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication,
		bool pauseUnityWhileShowingFullScreenViews)
	{
		Debug.Log("PlayGameServices.init(" + clientId + ", " + requestAppStateScope + ", "
			+ fetchMetadataAfterAuthentication + ", " + pauseUnityWhileShowingFullScreenViews + ")");
	}

	public static void authenticate()
	{
		Debug.Log("PlayGameServices.authenticate()");
		signedIn = true;
	}

	public static bool isSignedIn()
	{
		Debug.Log("PlayGameServices.isSignedIn()");
		return signedIn;
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		Debug.Log("PlayGameServices.showLeaderboard(" + leaderboardId + ", " + timeScope + ")");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Debug.Log("PlayGameServices.submitScore(" + leaderboardId + ", " + score + ")");
	}
}
