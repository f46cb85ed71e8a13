using UnityEngine;

public class FullScreenAd : MonoBehaviour
{

	private static int index = 0;
	public static int finishCount = 0;
	private static AdInfo[] AdInfos = null;
	public static bool shouldShowFullScreen = false;
	private static string[] countries;
	private static string[] networks;
	public static FullScreenAd _sharedApp;
	private static UnityAndroid.MobilecoreAndroid mMobileCore = null;

	public static bool isShowingFullScreenAd = true;

	public static string userCountry = string.Empty;

	public static FullScreenAd SharedApp {
		get {
			if (!_sharedApp) {
				Instantiate (Resources.Load ("FullScreenAd", typeof(FullScreenAd)));
			}
			return _sharedApp;
		}
	}
	
	void Awake ()
	{
		if (_sharedApp == null) {
			_sharedApp = this;
			DontDestroyOnLoad (this);
			# if UNITY_IOS
			#else
			AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
			AppLovin.InitializeSdk ();
			StartApp.StartAppWrapper.loadAd ();
			PlayAdsSDK.Initialize ("YOUR_PLAYADS_APP_ID", "YOUR_PLAYADS_SECRET");
			if(mMobileCore == null)
			{
				mMobileCore = new UnityAndroid.MobilecoreAndroid("YOUR_MOBILECORE_DEV_HASH",1,this.gameObject);
			}
			#endif
		} else {
			Destroy (this.gameObject);
		}
	}

	public static void openQUARORIOLink ()
	{
		# if UNITY_IOS
		#else
		mMobileCore.RunOneOffer ();
		#endif
	}
	
	public static void showFullScreen ()
	{
		# if UNITY_IOS
		#else
		AdInfo adInfo = null;
		index ++;
		isShowingFullScreenAd = true;


		userCountry = PlayerPrefs.GetString ("CountryCode", "XX");
		print ("!!!!!!!!!!!!!!!!!!!!!UserCountry Show is " + userCountry);

		string currentNetwork = string.Empty;
	
		if (AdInfos != null) {
			for (int j = 0; j < AdInfos.Length; j++) {
				if (AdInfos [j].GetCountry ().Equals (userCountry)) {
					adInfo = AdInfos [j];
					break;
				} else {
					adInfo = AdInfos [AdInfos.Length - 1];
				}
			}
		} else {
			print ("!!!!!!!!!!!!!!!!!!!!!!!! no adInofs");
		}
		
		if (AdInfos == null) {
			currentNetwork = "applovin";
		} else {
			string[] networks = adInfo.GetNetworks ();
			
			if (index % 4 == 0) {
				currentNetwork = networks [0];
			} else if (index % 4 == 1) {
				currentNetwork = networks [1];
			} else if (index % 4 == 2) {
				currentNetwork = networks [2];
			} else if (index % 4 == 3) {
				currentNetwork = networks [3];
			}
		}
		
		print ("!!!!!!!!!!!!!!!!!!!!!!!! new current network to show is " + currentNetwork);
		
		isShowingFullScreenAd = true;

		if (currentNetwork.Equals ("applovin")) {
			AppLovin.ShowInterstitial ();
		} else if (currentNetwork.Equals ("mobilecore")) {
			print ("********************* show mobileCore **********************");
			mMobileCore.ShowOfferwall();
		} else if (currentNetwork.Equals ("startapp")) {		
			print ("!!!!!!!!!!!! show startapp");
			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();
		} else if (currentNetwork.Equals ("leadbolt")) {
			LeadBolt.ShowAd();
		} else if (currentNetwork.Equals ("applift")) {
			PlayAdsSDK.ShowInterstitial (PlayAdsInterstitialType.Fullscreen);
		} else if (currentNetwork.Equals ("facebook")) {
			FacebookAds.loadInter();
		} else if (currentNetwork.Equals ("admob")) {
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		} else {
			showDefaultFullScreen ();
		}
		#endif
	}
	
	public static void showDefaultFullScreen ()
	{
		# if UNITY_IOS
		#else
		StartApp.StartAppWrapper.showAd ();
		StartApp.StartAppWrapper.loadAd ();
		#endif
	}
	
	protected void OnApplicationPause  (bool pause)
	{
		# if UNITY_IOS
		#else
		if (!pause) {
			int focusCount = PlayerPrefs.GetInt ("focusCount", 0);

			if (isShowingFullScreenAd) {
				isShowingFullScreenAd = false;
				print ("!!!!!!!!back from full screen");
			} else {
				print ("!!!!!!!back from pause count");
				print ("!!!!!!! focuse count is " + focusCount);
				if (focusCount % 2 == 0) {
					showFullScreen ();
				}
				focusCount++;
				PlayerPrefs.SetInt ("focusCount", focusCount);
			}

		}
		else {
		}
		#endif
	}
	
	public static void initFullScreen ()
	{
		userCountry = PlayerPrefs.GetString ("CountryCode", "XX");

		print ("!!!!!!!!!!!!!!!!!!!!!UserCountry is " + userCountry);
		string serverAnswer = PlayerPrefs.GetString ("ServerAnswer", string.Empty);
		
		print ("!!!!!!!!!!!!!!!!!! ServerAnswer is " + serverAnswer);
		
		if (!serverAnswer.Equals (string.Empty)) {
			ParseRespond (serverAnswer);
		}
	}

	public static void ParseRespond (string serverAnswer)
	{
		string[] adInfs = serverAnswer.Split ('*');
		AdInfos = new AdInfo[adInfs.Length];
		
		for (int i = 0; i < adInfs.Length; i++) {
			AdInfos [i] = new AdInfo ();
			
			string[] countryAndNetworks = adInfs [i].Split ('+');
			
			AdInfos [i].SetCountry (countryAndNetworks [0]);
			
			string[] networks = new string[4];
			
			for (int j = 0; j < networks.Length; j ++) {
				networks [j] = countryAndNetworks [j + 1];
			}
			
			AdInfos [i].SetNetworks (networks);
		}
	}

	public static void printAdsInfo ()
	{
		for (int i = 0; i < AdInfos.Length; i++) {
			
			string[] networks = AdInfos [i].GetNetworks ();
			
			for (int j = 0; j < networks.Length; j++) {
				print ("!!!!!!! adInfo Country is " + AdInfos [i].GetCountry ());
				print ("!!!!!! adInfo network " + networks [j]);
			}
		}
	}
}
