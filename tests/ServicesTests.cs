// The services: ads, house ads, country detection, offer walls, billing, Play Games and the extras,
// each run from the start's main menu (or objects built as a scene would have them) through the game's own classes.
using System.IO;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// The IP lookup reply shared by several tests: country DE, latitude 52.5, longitude 13.4.
	/// </summary>
	public const string Geo = "{\"geoplugin_request\":\"127.0.0.1\",\"geoplugin_status\":200,\"geoplugin_countryCode\":\"DE\","
		+ "\"geoplugin_countryName\":\"Germany\",\"geoplugin_latitude\":\"52.5\",\"geoplugin_longitude\":\"13.4\",\"geoplugin_currencyCode\":\"EUR\"}";

	/// <summary>
	/// Counts matching lines over the whole log, not just since the last check, so the expected
	/// counts grow across a test.
	/// </summary>
	static int Count(string part)
	{
		return PlayerLoop.Log.FindAll(line => line.Contains(part)).Count;
	}

	[Fact]
	public void FullScreenAdsFollowTheCountryTableEveryOtherReturnWithFallbacksAndFreeGames()
	{
		LocalServer.Reply("geoplugin", Geo);
		// The DE row lists four networks. The XX row repeats admob and serves as the fallback for
		// countries without an entry.
		LocalServer.Reply(InterAdCheck.serviceUrl, "DE+applovin+mobilecore+startapp+leadbolt*XX+admob+admob+admob+admob");
		StartToMenu();
		// Waits up to 100 steps until both the ad table and the country code have been saved from
		// the two replies.
		Assert.True(Ride.Run(() => PlayerPrefs.GetString("ServerAnswer").StartsWith("DE+") && PlayerPrefs.GetString("CountryCode") == "DE", 100));
		// Back from the start's ad, then: an ad (turn 1), back from it, no ad (odd count), an ad (turn 2).
		for (int i = 0; i < 5; i++)
			PlayerLoop.Pause(false);
		// Turns start from the DE row's second network, so turn 1 expects mobilecore and turn 2
		// expects startapp, one call each.
		Assert.Equal(1, Count("MobilecoreAndroid.ShowOfferwall()"));
		Assert.Equal(1, Count("StartAppWrapper.showAd()"));
		Assert.Equal(3, PlayerPrefs.GetInt("focusCount"));

		// The Facebook ad plugin calls the scene's object by its name.
		GameObject facebook = GameObject.Find("FacebookAdManager");
		// A "no fill" banner is expected to fall back to an AdMob banner tagged ADS_FACEBOOK. A
		// "no fill" full screen is expected to fall back to StartApp, raising its count from 1 to
		// 2.
		facebook.SendMessage("showDefaultBanner", "no fill");
		facebook.SendMessage("showDefaultFullScreen", "no fill");
		facebook.SendMessage("logFacebook", "loaded");
		Assert.True(Logged("AdMobAndroid.createBanner(ADS_FACEBOOK, BOTTOM_CENTER)"));
		Assert.Equal(2, Count("StartAppWrapper.showAd()"));
		Assert.True(Logged("logFacebook loaded"));
		Ride.Tap("GetMoreGames");
		Ride.Tap("FreeGames");
		Assert.True(Logged("MobilecoreAndroid.RunOneOffer()"));
	}

	[Fact]
	public void BannerFromTheCountryTableAfterFiveSecondsHiddenAndRemovedWithTheAds()
	{
		LocalServer.Reply("geoplugin", Geo);
		LocalServer.Reply("Banners", "US*facebook*DE*directtap*XX*admob");
		StartToMenu();
		// No banner exists right after start. The wait below allows up to 300 steps for the
		// delayed banner to appear.
		Assert.Null(AndroidAdMob.banner);
		Assert.True(Ride.Run(() => AndroidAdMob.banner != null, 300));
		// The country is DE, so the table's DE entry selects DirectTap.
		Assert.IsType<DirectTapBanner>(AndroidAdMob.banner);
		Assert.True(Logged("AndroidJavaClass com.directtap.UnityWrapper.CallStatic(start, YOUR_DIRECTTAP_APP_KEY, {'iconPosition':'top', 'iconNumber':6}, False)"));
		Assert.True(Logged("UnityWrapper.CallStatic(showIcon, )"));
		// Hiding the ads dismisses the icon once. The RemoveAds message dismisses it a second
		// time, and after one frame the AndroidAdMob object is gone.
		AndroidAdMob.HideAds(true);
		Assert.Equal(1, Count("UnityWrapper.CallStatic(dismissIcon)"));
		Messenger.Invoke("RemoveAds");
		Ride.Frame();
		Assert.Equal(2, Count("UnityWrapper.CallStatic(dismissIcon)"));
		Assert.True(Object.FindObjectOfType(typeof(AndroidAdMob)) == null);
	}

	[Fact]
	public void HouseAdOffersTheFirstUnclickedItemUntilOpenedOrDeclined()
	{
		// Two house ad items separated by '*', each given as id, title, image link and store link
		// joined by '+'. The image host gets a reply so the item images can load.
		LocalServer.Reply("HouseAds/", "1+Race Two+http://img.example/1.png+http://shop.example/1*2+Race Three+http://img.example/2.png+http://shop.example/2");
		LocalServer.Reply("img.example", "image");
		StartToMenu();
		UIAd ui = ((ChoiseControl)Object.FindObjectOfType(typeof(ChoiseControl))).ad;
		AdItem shown = null;
		// Each offer clears the last item, asks for the next one and waits up to 10 steps for it.
		// If nothing is offered within that time, shown stays null.
		System.Action offer = () => {
			shown = null;
			Ad.Instance.Get(item => { shown = item; ui.Show(item); });
			Ride.Run(() => shown != null, 10);
		};
		offer();
		Assert.Equal("Ad", Ride.Panel());
		Assert.Equal("Race Two", ui.title.Text);
		Ride.Tap("Open");
		Assert.True(Logged("OpenURL http://shop.example/1"));
		Assert.Equal("MainMenu", Ride.Panel());
		// Opening item 1 takes it out of the offers, so item 2 is expected next. A Cancel keeps
		// offering item 2, but NoThanks declines it, after which nothing is offered.
		offer();
		Assert.Equal("2", shown.id);
		Ride.Tap("Cancel");
		offer();
		Assert.Equal("2", shown.id);
		Ride.Tap("NoThanks");
		Assert.Equal("MainMenu", Ride.Panel());
		offer();
		Assert.Null(shown);
	}

	[Fact]
	public void CountryFromTheIpLookupIsNamedSavedAndThenReused()
	{
		LocalServer.Reply("geoplugin", Geo);
		StartToMenu();
		CountryDetection detection = (CountryDetection)Object.FindObjectOfType(typeof(CountryDetection));
		Assert.True(detection.done && detection.success);
		// The continent name is checked even though the reply holds no continent field.
		Assert.Equal(new[] { "DE", "Germany", "Europe" }, new[] { detection.countryCode, detection.countryName, detection.continentName });
		Assert.Equal(13.4f, detection.lng);
		Assert.Equal(52.5f, detection.lat);
		Assert.Equal("DE", PlayerPrefs.GetString("CountryCode"));
		// The new reply says FR, but after LocateNow the country stays DE, so the saved code is
		// reused instead of the new answer.
		LocalServer.Reply("geoplugin", Geo.Replace("\"DE\"", "\"FR\""));
		detection.LocateNow();
		Ride.Frames(3);
		Assert.True(detection.success);
		Assert.Equal("DE", detection.countryCode);
	}

	[Fact]
	public void OfferWallBalanceOnReturnUnlocksTheLevelsAndRemovesTheUnlockButtons()
	{
		StartToMenu();
		AarkiManager aarki = (AarkiManager)Object.FindObjectOfType(typeof(AarkiManager));
		Ride.Tap("UnlockForFree");
		Assert.Equal("BuyFreeMainMenu", Ride.Panel());
		// Declining the free unlock is expected to open the full game's store page and go back to
		// the main menu.
		Ride.Tap("No");
		Assert.Equal("MainMenu", Ride.Panel());
		Assert.True(Logged("OpenURL market://details?id=com.example.fullgame"));
		Ride.Tap("UnlockForFree");
		Ride.Tap("Yes");
		Assert.True(Logged("TokenAds.ShowOffers()") && AarkiManager.checkBalanace);
		// The balance is set to exactly the number of locked levels. Regaining focus while the
		// balance check is pending is expected to fetch the points, clear the flag and unlock
		// every level.
		TokenAds.Balance = App.maxLevels - App.CurrentPackage.demoLevelCount;
		PlayerLoop.Focus(true);
		Assert.True(Logged("TokenAds.GetPoints()"));
		Assert.False(AarkiManager.checkBalanace);
		Assert.Equal(App.maxLevels, App.CurrentPackage.DownloadCount);
		Assert.Equal(App.maxLevels, App.CurrentPackage.PassedLevel);
		Ride.Frame();
		// The unlock buttons are gone only after the frame that follows the balance update.
		Assert.True(aarki.mainUnlockForFree == null && aarki.levelsUnlockForFree == null);
	}

	[Fact]
	public void AarkiPlacementsAndTheOtherUnlockPromptsReachTheWallsTheStoreAndTheLevels()
	{
		StartToMenu();
		PackageInfo pack = App.CurrentPackage;
		// The free-levels placement adds its balance of 3 to the demo levels. The remove-ads
		// placement turns the ads off, and the banner object is removed a frame later.
		AarkiAndroidManager.RaiseUserBalanceRetrieved("YOUR_FREE_LEVELS_PLACEMENT_ID", 3);
		Assert.Equal(pack.demoLevelCount + 3, pack.DownloadCount);
		Assert.Equal(pack.DownloadCount, pack.PassedLevel);
		AarkiAndroidManager.RaiseUserBalanceRetrieved("YOUR_REMOVE_ADS_PLACEMENT_ID", 1);
		Ride.Frame();
		Assert.True(pack.RemoveAds);
		Assert.True(Object.FindObjectOfType(typeof(AndroidAdMob)) == null);

		// These three taps from the main menu are expected to end back on the main menu, with two
		// offer wall openings in total.
		Ride.Tap("RemoveAds");
		Ride.Tap("UnlockForFree");
		Ride.Tap("RemoveAds");
		Assert.Equal("MainMenu", Ride.Panel());
		Assert.Equal(2, Count("TokenAds.ShowOffers()"));

		Ride.Tap("Play");
		Ride.Frames(10);
		// The lock on a level past the downloaded ones asks to unlock.
		Object level = System.Array.Find(Object.FindObjectsOfType(typeof(LevelButton)), b => ((LevelButton)b).levelIndex == pack.DownloadCount + 1);
		UIButton locked = ((LevelButton)level).lockObject.GetComponent<UIButton>();
		Ride.Tap(locked);
		Assert.Equal("BuyFree", Ride.Panel());
		Ride.Tap("Yes");
		Assert.Equal(3, Count("TokenAds.ShowOffers()"));
		Ride.Tap(locked);
		Ride.Tap("No");
		Assert.Equal(1, Count("OpenURL market://details?id="));
		// From the Levels screen, Yes on this prompt stays on Levels and opens no new offer wall.
		// No goes to the main menu and opens the store a second time.
		Ride.Tap("UnlockForFree");
		Ride.Tap("Yes");
		Assert.Equal("Levels", Ride.Panel());
		Assert.Equal(3, Count("TokenAds.ShowOffers()"));
		Ride.Tap("UnlockForFree");
		Ride.Tap("No");
		Assert.Equal("MainMenu", Ride.Panel());
		Assert.Equal(2, Count("OpenURL market://details?id="));
	}

	[Fact]
	public void PurchaseEventsSetThePackageAndTellThePlayer()
	{
		// Billing is switched on only while the game starts, and switched off again before the
		// purchase events are raised.
		ProductInfo.Instance.isBilling = true;
		StartToMenu();
		ProductInfo.Instance.isBilling = false;
		PackageInfo pack = App.CurrentPackage;
		MessageBox box = MessageBox.Find();
		IABAndroidManager.RaisePurchaseSucceeded(pack.androidID);
		Assert.True(pack.Purchased);
		Assert.Equal("MessageBox", Ride.Panel());
		Assert.Equal("Thank you for your purchase!", box.text.Text);
		Ride.Tap("OK");
		Assert.Equal("Levels", Ride.Panel());
		System.Action<string>[] events = { IABAndroidManager.RaisePurchaseCancelled, IABAndroidManager.RaisePurchaseRefunded, IABAndroidManager.RaisePurchaseFailed };
		string[] texts = { "canceled", "refunded", "failed" };
		// Each event is raised while the package is marked purchased, and is expected to clear
		// that mark and word the message with its own verb.
		for (int i = 0; i < events.Length; i++) {
			pack.Purchased = true;
			events[i](pack.androidID);
			Assert.False(pack.Purchased);
			Assert.Equal("Your purchase has been " + texts[i] + ".", box.text.Text);
			Ride.Tap("OK");
		}
	}

	[Fact]
	public void PlayGamesSignInRevealsTheHighScoreButtonAndTheLeaderboard()
	{
		StartToMenu();
		// Buttons that are hidden sit at this far-off position, so comparing against it tells
		// whether a button is shown.
		Vector3 away = new Vector3(1000, -1000, 1000);
		Assert.Equal(away, Ride.Button("HighScore").transform.localPosition);
		Ride.Tap("GPlus");
		Assert.Equal(1, Count("PlayGameServices.authenticate()"));
		// After five seconds the sign-in is expected to have finished, moving GPlus away and
		// bringing HighScore into view.
		PlayerLoop.Seconds(5);
		Assert.Equal(away, Ride.Button("GPlus").transform.localPosition);
		Assert.NotEqual(away, Ride.Button("HighScore").transform.localPosition);
		Ride.Tap("HighScore");
		Assert.Equal(1, Count("PlayGameServices.showLeaderboard(YOUR_LEADERBOARD_ID, GPGLeaderboardTimeScopeAllTime)"));

		// The finish screen's leaderboard button signs in first when signed out.
		PlayGameServices.Reset();
		App.LoadLevel(0);
		Assert.True(Ride.Run(() => Ride.Panel() == "Game" && Controller.sharedController, 500));
		PlayerLoop.KeyDown(KeyCode.Space);
		Assert.True(Ride.Run(() => Ride.Panel() == "Finish", 1500));
		PlayerLoop.KeyUp(KeyCode.Space);
		// The first tap is expected to sign in (the second authenticate call), and the next tap to
		// open the leaderboard.
		Ride.Tap("Leaderboard");
		Assert.Equal(2, Count("PlayGameServices.authenticate()"));
		Ride.Tap("Leaderboard");
		Assert.Equal(2, Count("PlayGameServices.showLeaderboard("));
	}

	[Fact]
	public void WriteGameToSdLeavesItsMarkerFileOnQuit()
	{
		const string dir = "/sdcard/vellatix";
		// If /sdcard did not exist before, the cleanup deletes the whole /sdcard it created;
		// otherwise only the game's folder is deleted.
		bool hadSdcard = Directory.Exists("/sdcard");
		try {
			Directory.CreateDirectory(dir);
		} catch (System.Exception e) when (e is System.UnauthorizedAccessException || e is IOException) {
			// The test returns early, without asserting anything, when the phone-style path cannot
			// be created on this machine.
			return; // the phone's path cannot be made here
		}
		try {
			StartToMenu();
			PlayerLoop.Quit();
			Assert.Equal("Game saved", File.ReadAllText(dir + "/save"));
		} finally {
			Directory.Delete(hadSdcard ? dir : "/sdcard", true);
		}
	}

	[Fact]
	public void ExtrasShowDeviceAndBalanceOpenLinksAndPassMessages()
	{
		StartToMenu();
		Ride.Tap("GetMoreGames");
		Ride.Tap("HillClimber");
		Assert.True(Logged("OpenURL market://details?id=com.example.hillclimber"));
		// Alongside opening its store page, the HillClimber button is expected to log its own
		// line.
		Assert.True(Logged("HillClimber QUARORIO"));
		Ride.Tap("Back");
		Ride.Tap("Info");
		Ride.Tap("Facebook");
		Assert.True(Logged("OpenURL http://m.facebook.com/"));

		// The developer's screens, each a scene of its own.
		SystemInfo.deviceModel = "Phone Q7";
		Application.LoadLevel("SysInfo");
		Ride.Frame();
		Assert.Contains("Device model:Phone Q7", PlayerLoop.Labels);
		TokenAds.Balance = 12;
		Application.LoadLevel("TokenAdsSample");
		Ride.Frame();
		// The points request needs two frames before the balance of 12 appears among the labels.
		PlayerLoop.Click("TokenAds.GetPoints");
		Ride.Frames(2);
		Assert.Contains("12", PlayerLoop.Labels);
		LeadBolt.showOfferWall();
		Assert.True(Logged("AndroidJavaObject com.unity.wrapper.LeadBoltUnity.Call(loadAd, YOUR_LEADBOLT_OFFERWALL_SECTION_ID)"));
	}
}
