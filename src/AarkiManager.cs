/*
 * Starts the TokenAds offer-wall service, keeps this object across scenes, and turns reported
 * points into unlocked levels. The static showOfferWall sets the shared checkBalanace flag, marks
 * a full-screen ad as showing and opens the offers. getUserBalance clears that flag and requests
 * points. The reply comes back through TokenAdsListener events subscribed in OnEnable, and
 * reaching App.maxLevels destroys the two unlock buttons.
 */
using UnityEngine;

public class AarkiManager : MonoBehaviour
{
	public  static bool checkBalanace = false;
    public UIButton mainUnlockForFree;
    public UIButton levelsUnlockForFree;
	private string m_AndroidAppId="YOUR_ANDROID_APP_ID";
	private string m_AndroidSecretKey="YOUR_ANDROID_SECRET_KEY";
	private string m_iOSAppId="YOUR_IOS_APP_ID";
	private string m_iOSSecretKey="YOUR_IOS_SECRET_KEY";
	private string m_clientId = string.Empty;
	private string m_itemId = string.Empty;
	private string m_customParams = string.Empty;
	private bool m_verbose = true;


	// Use this for initialization
	void Start () 
	{
        print("****************** start InitTokenAds");
		// Turning off useGUILayout skips Unity's layout pass for this object's OnGUI.
		useGUILayout = false;
		// DontDestroyOnLoad keeps this object, and so its event subscriptions, across scene loads.
		DontDestroyOnLoad(this);
		
		// initialize TokenAds
		TokenAds.InitTokenAds(m_iOSAppId, m_iOSSecretKey, m_AndroidAppId, m_AndroidSecretKey, m_clientId, m_itemId);
	}

	void OnEnable()
	{
        print("****************** OnEnable InitTokenAds");
		TokenAdsListener.TokenAdsGetPointsSuccessEvent+=TokenAdsGetPointsSuccess;
		TokenAdsListener.TokenAdsGetPointsFailEvent+=TokenAdsGetPointsFail;
	}
	
	void OnDisable()
	{
        print("****************** OnDisable InitTokenAds");
		TokenAdsListener.TokenAdsGetPointsSuccessEvent-=TokenAdsGetPointsSuccess;
		TokenAdsListener.TokenAdsGetPointsFailEvent-=TokenAdsGetPointsFail;
	}

	public static void showOfferWall ()
	{
        print("****************** show offerwall InitTokenAds");
		AarkiManager.checkBalanace = true;
		FullScreenAd.isShowingFullScreenAd = true;
		TokenAds.ShowOffers ();
	}
	public static void showRemoveAdsWall ()
	{ showOfferWall (); }

    public static void getUserBalance()
    {
		AarkiManager.checkBalanace = false;
        print("********************* RequestNewCoins");
        TokenAds.GetPoints ();
    }

	public void TokenAdsGetPointsSuccess (string val)
	{
		print ("********************* TokenAdsGetPointsSuccess "+ val);
		// Points arrive as text and are parsed with the invariant culture, so a dot decimal works
		// under any device locale; non-numeric text throws FormatException. The cast truncates
		// toward zero, so "12.7" gives 12.
		double dValue = double.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
		int iValue = (int)dValue;
		print ("********************* TokenAdsGetPointsSuccess points" + iValue);
		App.CurrentPackage.DownloadCount = iValue;
		App.CurrentPackage.PassedLevel = App.CurrentPackage.DownloadCount;
		if (App.CurrentPackage.DownloadCount >= App.maxLevels) {
			this.removeFreeLevelsButton ();
		}
	}
	
	public void TokenAdsGetPointsFail (string val)
	{
		print ("********************* TokenAdsGetPointsFail "+ val);
	}

	private void removeFreeLevelsButton()
	{
		if (mainUnlockForFree)
			Destroy(mainUnlockForFree.gameObject);
		
		if (levelsUnlockForFree)
			Destroy(levelsUnlockForFree.gameObject);
	}
}
