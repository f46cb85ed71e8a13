/*
 * Manages Android banner and full-screen ads through static state that callers share. Start
 * removes the object when ads are removed; otherwise it keeps the object across scenes and
 * initializes AdMob. A later "RemoveAds" message hides the banner and destroys the object.
 * InitBannerAds parses a cached server answer into pairs, then initAdsFromServer picks a network
 * for the stored country code and creates and shows the matching banner.
 */
using UnityEngine;
using System;


public class AndroidAdMob : MonoBehaviour
{
    public static bool isFullAdShowing;
	public static AdBanner banner;
	
	private static string userCountry = string.Empty;
	
	/// <summary>
	/// Null until ParseRespond runs, and initAdsFromServer reads null as no server data and falls
	/// back to admob.
	/// </summary>
	private static BannerInfo[] bannerInfos;

	
	protected void Start()
    {
        if (App.CurrentPackage.RemoveAds)
        {
            print("not ads");
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        AdMobAndroid.init("ADMOB_AD_UNIT_ID_PLACEHOLDER");
	}
	

	private void OnEnable()
	{
		Messenger.AddListener("RemoveAds", DestroyAds);
	}
	
	private void OnDisable()
	{
		Messenger.RemoveListener("RemoveAds", DestroyAds);
	}
	
	private void DestroyAds()
	{
		if (banner != null)
		{
			banner.hide();
		}
		Destroy(this.gameObject);
	}
	
	public static void showFullPageBanner()
	{
        if (!App.CurrentPackage.RemoveAds)
        {
            FullScreenAd.showFullScreen();
        }
    }

    /// <summary>
    /// This only hides: passing false does nothing and never shows the banner again.
    /// </summary>
    public static void HideAds(bool hide)
    {
        if (hide && banner != null)
        {
            banner.hide();
        }
    }
	
	public static void InitBannerAds() 
	{
		userCountry = PlayerPrefs.GetString("CountryCode", "XX");
		string serverAnswer = PlayerPrefs.GetString("ServerAnswerBanners", string.Empty);
		print("!!!!!!!!!!!!!!!!!! ServerAnswer Banner is " + serverAnswer);

		// An empty cached answer skips parsing, so bannerInfos keeps its earlier value, which is
		// null on a first run.
		if (!serverAnswer.Equals(string.Empty))
		{
			ParseRespond(serverAnswer);
		}

        initAdsFromServer();
		}
		
		public static void ParseRespond(string serverAnswer)
	{
		// Consecutive pieces form pairs: "a*b*c*d" gives 4 pieces and 2 entries, while "a*b*c"
		// gives 1 entry and drops "c" because of the integer division.
		string[] cuttedAnswer = serverAnswer.Split('*');
		bannerInfos = new BannerInfo[cuttedAnswer.Length / 2];

        for (int i = 0; i < bannerInfos.Length; i++)
		{
			bannerInfos[i] = new BannerInfo(cuttedAnswer[i * 2], cuttedAnswer[i * 2 + 1]);
		}

        printAdsInfo();
    }
	
	
	/// <summary>
	/// Needs bannerInfos already filled, and in this code it is called only from ParseRespond.
	/// </summary>
	public static void printAdsInfo()
	{
		for (int i = 0; i < bannerInfos.Length; i++)
		{
			print("!!!!!!! BannerInfo Country is " + bannerInfos[i].getCountry());
			print("!!!!!!! BannerInfo network is " + bannerInfos[i].getBannerNetwork());
		}
	}
	
	
	
	public static void initAdsFromServer()
	{
		userCountry = PlayerPrefs.GetString("CountryCode", "XX");
		print("!!!!!!!!!!!!!!!!!!!!!UserCountry Show is " + userCountry);

        string network = string.Empty;
        if (bannerInfos != null)
        {
            // The first entry whose country equals userCountry wins. When none matches, network
            // ends as the last entry's network, so entries for RU and XX with user DE give XX's
            // network. An empty array leaves network empty.
            for (int i = 0; i < bannerInfos.Length; i++)
            {
                if (bannerInfos[i].getCountry().Equals(userCountry))
                {
                    network = bannerInfos[i].getBannerNetwork();
                    break;
                }

                network = bannerInfos[bannerInfos.Length - 1].getBannerNetwork();
            }
        }
        else
        {
            print("!!!!!!!!!!!!!!!!!!!!!!!! no adInofs");

            network = "admob";
        }

        if (!App.CurrentPackage.RemoveAds)
        {

        // Unknown or empty network names fall through to AdMob, so a banner is always created when
        // ads are not removed.
        if (network.Equals("admob"))
        {
            banner = new AdmobAdBanner();
        }
        else if (network.Equals("directtap"))
        {
            banner = new DirectTapBanner();
        }
        else if (network.Equals("facebook"))
        {
            banner = new FacebookAdBanner();
            }
            else
            {
                banner = new AdmobAdBanner();
            }

            banner.show();
        }

    }
}
