// The rules under the service jobs: the ad tables' network choice, DirectTap's config JSON, the country lookup's
// mapping and error paths, the house ad's cancel count and the offer wall's balance parse.
using System;
using UnityEngine;
using Xunit;

public class ServicesRulesTests : GameTest
{
	/// <summary>
	/// Entries are split by '*' and the fields of an entry by '+', with the country code first and
	/// its networks after it. DE is the first entry and US is the last.
	/// </summary>
	const string AdTable = "DE+applovin+mobilecore+startapp+leadbolt*US+applift+facebook+admob+banana";

	/// <summary>
	/// The DE row expects the turns to start at DE's second network and wrap back to its first on
	/// turn 4. FR has no entry, so its row expects the turns of the last entry (US). In the null
	/// row the table is never parsed, and every turn expects the AppLovin call.
	/// </summary>
	[Theory]
	[InlineData("DE", "MobilecoreAndroid.ShowOfferwall", "StartAppWrapper.showAd", "LeadBoltUnity.Call(loadAd", "AppLovin.ShowInterstitial")]
	[InlineData("FR", "FaceBookAdsPlugin.CallStatic(loadAd", "AdMobAndroid.requestInterstital", "StartAppWrapper.showAd", "PlayAdsSDK.ShowInterstitial")]
	[InlineData(null, "AppLovin.ShowInterstitial", "AppLovin.ShowInterstitial", "AppLovin.ShowInterstitial", "AppLovin.ShowInterstitial")]
	public void FullScreenNetworkIsTheCountrysOrTheLastEntrysTakenInTurn(string country, string turn1, string turn2, string turn3, string turn4)
	{
		// Builds the FullScreenAd object and activates it before any of the static calls below are
		// made.
		Scenes.Make<FullScreenAd>("FullScreenAd", null).gameObject.SetActiveRecursively(true);
		// The null row still saves DE as the country, so the only thing it changes is that the
		// table goes unparsed.
		PlayerPrefs.SetString("CountryCode", country ?? "DE");
		if (country != null)
			FullScreenAd.ParseRespond(AdTable);
		foreach (string turn in new[] { turn1, turn2, turn3, turn4 }) {
			// Only log lines written during this turn are searched, so a line logged by an earlier
			// turn cannot satisfy a later turn's check.
			int from = PlayerLoop.Log.Count;
			FullScreenAd.showFullScreen();
			Assert.Contains(PlayerLoop.Log.GetRange(from, PlayerLoop.Log.Count - from), line => line.Contains(turn));
		}
	}

	/// <summary>
	/// This table alternates country and network. IT has no entry and expects the XX entry's
	/// banner. In "DE*directtap*FR", FR has no network after it and expects DirectTapBanner. An
	/// unknown network name ("banana") and an empty table both expect AdmobAdBanner. With RemoveAds
	/// set, no banner is expected at all.
	/// </summary>
	[Theory]
	[InlineData("DE*directtap*FR*admob*XX*facebook", "DE", false, "DirectTapBanner")]
	[InlineData("DE*directtap*FR*admob*XX*facebook", "FR", false, "AdmobAdBanner")]
	[InlineData("DE*directtap*FR*admob*XX*facebook", "IT", false, "FacebookAdBanner")]
	[InlineData("DE*directtap*FR", "FR", false, "DirectTapBanner")]
	[InlineData("DE*banana", "DE", false, "AdmobAdBanner")]
	[InlineData("", "DE", false, "AdmobAdBanner")]
	[InlineData("DE*directtap", "DE", true, null)]
	public void BannerNetworkFollowsTheCountryTable(string table, string country, bool removeAds, string banner)
	{
		PlayerPrefs.SetString("ServerAnswerBanners", table);
		PlayerPrefs.SetString("CountryCode", country);
		App.CurrentPackage.RemoveAds = removeAds;
		AndroidAdMob.InitBannerAds();
		// The banner is compared by its type name, with null standing for no banner, so a row can
		// expect either case.
		Assert.Equal(banner, AndroidAdMob.banner == null ? null : AndroidAdMob.banner.GetType().Name);
	}

	/// <summary>
	/// Runs the call and returns the last line in the log. Each assertion that uses it therefore
	/// checks the single line that the call's final step wrote.
	/// </summary>
	static string Call(Action call)
	{
		call();
		return PlayerLoop.Log[PlayerLoop.Log.Count - 1];
	}

	[Fact]
	public void DirectTapConfigWritesOnlyValidValuesJoinedByCommas()
	{
		// Orientation 7 and "'diagonal'" are expected to be left out of the JSON. The position and
		// size are kept, and the test-mode flag appears as True.
		Assert.EndsWith("(start, key, {'iconPosition':'bottom-left', 'iconSize':40}, True)", Call(() => new DirectTapPluginAndroid.Starter("key")
			.SetFullScreenOrientation(7).SetIconOrientation("'diagonal'").SetIconPosition("'bottom-left'").SetIconSize(40).SetTestMode(true).Start()));
		// With orientation 3 and "'vertical'" both written, and no test mode set, the expected
		// flag is False.
		Assert.EndsWith("(start, key, {'fullscreenOrientation':3, 'iconOrientation':'vertical'}, False)", Call(() => new DirectTapPluginAndroid.Starter("key")
			.SetFullScreenOrientation(3).SetIconOrientation("'vertical'").Start()));
		// An icon position of "'middle'" is expected to leave empty braces. An icon with no
		// settings at all, on the next line, passes an empty argument.
		Assert.EndsWith("(showIcon, {})", Call(() => new DirectTapPluginAndroid.Icon().SetIconPosition("'middle'").Show()));
		Assert.EndsWith("(showIcon, )", Call(() => new DirectTapPluginAndroid.Icon().Show()));
		Assert.EndsWith("(showBanner, 3, {'bannerPosition':'bottom', 'bannerFitScreenWidth':'true'})", Call(() => new DirectTapPluginAndroid.Banner()
			.SetBannerPosition("'bottom'").SetBannerFitScreenWidth(true).Show()));
	}

	/// <summary>
	/// Starts the lookup as a coroutine and pumps the player loop until it reports done, for at
	/// most 100 steps. The assertion fails if the lookup never finishes.
	/// </summary>
	static void Locate(CountryDetection detection, string code)
	{
		detection.StartCoroutine(detection.Locate(code));
		Assert.True(PlayerLoop.RunUntil(() => detection.done, 100));
	}

	[Fact]
	public void CountryDetectionMapsUkKeepsThePlaceForUnknownCodesAndFallsBackToXx()
	{
		CountryDetection detection = Scenes.Make<CountryDetection>("CountryDetection", null);
		detection.gameObject.SetActiveRecursively(true);
		// "UK" is expected to come back as GB, at longitude -2 and latitude 54.
		Locate(detection, "UK");
		Assert.Equal("GB", detection.countryCode);
		Assert.Equal(new[] { -2f, 54f }, new[] { detection.lng, detection.lat });
		// An unknown code is expected to fail and to leave the previous coordinates as they were.
		Locate(detection, "QQ");
		Assert.False(detection.success);
		Assert.Equal(new[] { -2f, 54f }, new[] { detection.lng, detection.lat });
		// With an empty code and no lookup reply, the country falls back to XX and is saved.
		Locate(detection, "");
		Assert.Equal("XX", detection.countryCode);
		Assert.Equal("XX", PlayerPrefs.GetString("CountryCode"));
		// The reply's latitude is empty and it has an extra field "x". The expected result has
		// latitude 0 and still reads the longitude.
		LocalServer.Reply("geoplugin", "{\"geoplugin_countryCode\":\"ES\",\"geoplugin_latitude\":\"\",\"geoplugin_longitude\":\"-3.7\",\"x\":1}");
		Locate(detection, "");
		Assert.Equal("ES", detection.countryCode);
		Assert.Equal(new[] { -3.7f, 0f }, new[] { detection.lng, detection.lat });
	}

	[Fact]
	public void FourthCancelOfTheSameHouseAdMarksItClicked()
	{
		StartToMenu();
		UIAd ui = ((ChoiseControl)UnityEngine.Object.FindObjectOfType(typeof(ChoiseControl))).ad;
		// The counter key is "AdNoClick" followed by the item's id, which is why the check below
		// reads "AdNoClick7".
		AdItem item = new AdItem { id = "7", title = "Race", linkUrl = "http://shop.example/7" };
		// The item must stay unclicked before each of the four shows. Only after the fourth cancel
		// is it expected to be marked clicked, with the stored count reading 3.
		for (int i = 0; i < 4; i++) {
			Assert.False(item.Clicked);
			ui.Show(item);
			Ride.Tap("Cancel");
		}
		Assert.True(item.Clicked);
		Assert.Equal(3, PlayerPrefs.GetInt("AdNoClick7"));
	}

	[Fact]
	public void FractionalOfferWallBalanceIsTruncated()
	{
		// "7.9" is expected to be stored as 7, under the package's androidID followed by
		// "DownloadCount".
		Scenes.Make<AarkiManager>("AarkiManager", null).TokenAdsGetPointsSuccess("7.9");
		Assert.Equal(7, PlayerPrefs.GetInt(App.CurrentPackage.androidID + "DownloadCount"));
	}
}
