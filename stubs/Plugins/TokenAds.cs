// Stand-in for the TokenAds offer-wall SDK: each call is logged; GetPoints answers the player's balance
// (Balance, 0 unless a test sets it) as text through TokenAdsListener.TokenAdsGetPointsSuccessEvent.
using UnityEngine;

/// <summary>
/// Logs each call and shows nothing; GetPoints answers at once through the success event with
/// Balance as text, which a test sets and Reset zeroes.
/// </summary>
public static class TokenAds
{
	public static int Balance;

	public static void Reset()
	{
		Balance = 0;
	}

	public static void InitTokenAds(string iOSAppId, string iOSSecretKey, string androidAppId,
		string androidSecretKey, string clientId, string itemId)
	{
		Debug.Log("TokenAds.InitTokenAds(" + iOSAppId + ", " + iOSSecretKey + ", " + androidAppId + ", "
			+ androidSecretKey + ", " + clientId + ", " + itemId + ")");
	}

	public static void ShowOffers()
	{
		Debug.Log("TokenAds.ShowOffers()");
	}

	public static void ShowPopup()
	{
		Debug.Log("TokenAds.ShowPopup()");
	}

	public static void GetPoints()
	{
		Debug.Log("TokenAds.GetPoints()");
		TokenAdsListener.GetPointsSucceeded(Balance.ToString());
	}
}

public static class TokenAdsListener
{
	public delegate void delegateTokenAdsGetPointsSuccess(string val);
	public delegate void delegateTokenAdsGetPointsFail(string val);

	public static event delegateTokenAdsGetPointsSuccess TokenAdsGetPointsSuccessEvent;
#pragma warning disable 67 // the stand-in never fails to answer
	public static event delegateTokenAdsGetPointsFail TokenAdsGetPointsFailEvent;
#pragma warning restore 67

	internal static void GetPointsSucceeded(string points)
	{
		if (TokenAdsGetPointsSuccessEvent != null) TokenAdsGetPointsSuccessEvent(points);
	}
}
