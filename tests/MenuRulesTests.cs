// The rules the menu side's jobs rest on: App.LoadLevel's branches, stored progress and purchases, settings, strings
// and the message tables. (LevelInfo.Pass is RideRulesTests' LevelPassKeepsTheBestTimeAndTheMostBonuses.)
using System;
using UnityEngine;
using Xunit;

public class MenuRulesTests : GameTest
{
	/// <summary>
	/// The path of a strings file written by MenuTests.UseStrings, set only by the strings test, so
	/// Dispose knows whether there is a file to delete.
	/// </summary>
	string strings;

	/// <summary>
	/// The file and the cached strings are reset before base.Dispose, so the next test reads no
	/// French table even when the error check in base.Dispose fails.
	/// </summary>
	public override void Dispose()
	{
		if (strings != null)
			System.IO.File.Delete(strings);
		MenuTests.ResetStrings();
		base.Dispose();
	}

	[Theory]
	[InlineData(43, "MainMenu", false)] // a fake level (no scene name)
	[InlineData(6, "MainMenu", true)] // past DownloadCount (5): the unlock prompt
	[InlineData(5, "Level6", false)] // the last downloaded level plays
	[InlineData(44, "MainMenu", false)] // out of range
	public void LoadLevelOpensOnlyDownloadedRealLevels(int index, string scene, bool prompt)
	{
		App.CurrentPackageIndex = 0;
		App.LoadLevel(index);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(prompt, App.showPurchase);
	}

	/// <summary>
	/// LoadLevel(1) opens Level2, a reload keeps the 3 deaths counted in the level, and a fresh
	/// LoadLevel of the same index sets them back to 0.
	/// </summary>
	[Fact]
	public void ReloadLevelKeepsTheDeathsInTheLevelAFreshLoadResetsThem()
	{
		App.CurrentPackageIndex = 0;
		App.LoadLevel(1);
		App.numberOfDeathInLevel = 3;
		App.ReloadLevel();
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(3, App.numberOfDeathInLevel);
		App.LoadLevel(1);
		Assert.Equal(0, App.numberOfDeathInLevel);
	}

	/// <summary>
	/// The device id is static and shared with later tests, so the finally block restores it even
	/// when an assertion in between fails.
	/// </summary>
	[Fact]
	public void PurchaseAndRemoveAdsHoldOnlyForTheDeviceThatStoredThem()
	{
		PackageInfo package = Package();
		string device = SystemInfo.deviceUniqueIdentifier;
		Assert.False(package.Purchased);
		package.Purchased = true;
		package.RemoveAds = true;
		Assert.True(package.Purchased && package.RemoveAds);
		try {
			SystemInfo.deviceUniqueIdentifier = "another device";
			Assert.False(package.Purchased);
			Assert.False(package.RemoveAds);
		} finally {
			SystemInfo.deviceUniqueIdentifier = device;
		}
	}

	/// <summary>
	/// Starting from 5, a balance of 3 reads as 8 however often it is set, and a balance of 5 then
	/// reads as 10, so the count follows 5 plus the latest balance instead of adding up;
	/// PassedLevel reads as 4 (openLevelCount) when set to 2 and as given when set to 7.
	/// </summary>
	[Fact]
	public void DownloadCountIsTheBalanceGivenAndPassedLevelStartsAtTheOpenLevels()
	{
		PackageInfo package = Package();
		Assert.Equal(5, package.DownloadCount);
		for (int read = 0; read < 3; read++) {
			package.DownloadCount = 3; // the same balance read again unlocks no more
			Assert.Equal(8, package.DownloadCount);
		}
		package.DownloadCount = 5;
		Assert.Equal(10, package.DownloadCount);
		package.PassedLevel = 2;
		Assert.Equal(4, package.PassedLevel);
		package.PassedLevel = 7;
		Assert.Equal(7, package.PassedLevel);
	}

	/// <summary>
	/// Paging to the big package's second page and going back must not carry that page into the
	/// two-level package: it shows 2 level buttons and its Prev button is disabled.
	/// </summary>
	[Fact]
	public void LevelsPageStaysWithinTheOpenedPackagesPages()
	{
		StartToMenu();
		PackageInfo big = ProductInfo.Instance.packages[0];
		ProductInfo.Instance.packages = new[] { big, new PackageInfo { name = "Small", androidID = "small",
			demoLevelCount = 5, levels = new[] { big.levels[0], big.levels[1] } } };
		Ride.Tap("Play");
		Ride.Frames(10);
		OpenPackage(0);
		Ride.Tap("Next");
		Ride.Frames(10);
		UIPanelManager.instance.MoveBack();
		Ride.Frames(10);
		OpenPackage(1);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(LevelButton)).Length);
		Assert.False(Ride.Button("Prev").controlIsEnabled);
	}

	/// <summary>
	/// Finds the package button by its packageIndex and taps its UIButton, then gives the menu 10
	/// frames to open the levels page.
	/// </summary>
	static void OpenPackage(int index)
	{
		UnityEngine.Object button = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(PackageButton)),
			found => ((PackageButton)found).packageIndex == index);
		Ride.Tap(((PackageButton)button).GetComponent<UIButton>());
		Ride.Frames(10);
	}

	/// <summary>
	/// All three stored ints read 1 after switching effects off, music off and buttons on, and
	/// switching effects back on stores 0, so an absent key (0) means effects and music on and
	/// buttons off.
	/// </summary>
	[Fact]
	public void EffectsAndMusicAreStoredInvertedSoTheyDefaultOnButtonsDefaultOff()
	{
		Assert.True(UserPrefs.Effects);
		Assert.True(UserPrefs.MusicEnabled);
		Assert.False(UserPrefs.Buttons);
		UserPrefs.Effects = false;
		UserPrefs.MusicEnabled = false;
		UserPrefs.Buttons = true;
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("Effects"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Buttons") });
		UserPrefs.Effects = true;
		Assert.Equal(0, PlayerPrefs.GetInt("Effects"));
	}

	/// <summary>
	/// "  Start Game " is trimmed and lower-cased and its text stops at the next '=', giving
	/// "Jouer"; the later "Quit" line wins, giving "Quitter"; with Italian and no table the key
	/// comes back as passed.
	/// </summary>
	[Fact]
	public void StringsKeysAreLowerCasedAndTrimmedTextEndsAtTheNextEqualsNoFileGivesTheKey()
	{
		strings = MenuTests.UseStrings(SystemLanguage.French, "  Start Game =Jouer=maintenant\nQuit=Quit\n\nQuit=Quitter\n\n");
		Assert.Equal("Jouer", Strings.Get("start game"));
		Assert.Equal("Quitter", Strings.Get(" QUIT "));
		Application.systemLanguage = SystemLanguage.Italian;
		MenuTests.ResetStrings();
		Assert.Equal("Quit", Strings.Get("Quit"));
	}

	/// <summary>
	/// Each listener is added twice, so one plain call counts 2 and one typed call with 10 counts
	/// 20, giving 22; removing each once leaves one of each (1 + 10, giving 33); a second removal
	/// leaves none, so the count stays 33.
	/// </summary>
	[Fact]
	public void MessengerCallsAHandlerOncePerAddAndIgnoresEventsWithoutListeners()
	{
		int calls = 0;
		Action handler = () => calls++;
		Action<int> typed = value => calls += value;
		// Events with no listener must pass without throwing, for both the plain and the typed
		// Messenger.
		Messenger.Invoke("MenuRules.none");
		Messenger<int>.Invoke("MenuRules.none", 100);
		Messenger.AddListener("MenuRules.plain", handler);
		Messenger.AddListener("MenuRules.plain", handler);
		Messenger<int>.AddListener("MenuRules.typed", typed);
		Messenger<int>.AddListener("MenuRules.typed", typed);
		Messenger.Invoke("MenuRules.plain");
		Messenger<int>.Invoke("MenuRules.typed", 10);
		Assert.Equal(22, calls);
		Messenger.RemoveListener("MenuRules.plain", handler);
		Messenger<int>.RemoveListener("MenuRules.typed", typed);
		Messenger.Invoke("MenuRules.plain");
		Messenger<int>.Invoke("MenuRules.typed", 10);
		Assert.Equal(33, calls);
		Messenger.RemoveListener("MenuRules.plain", handler);
		Messenger<int>.RemoveListener("MenuRules.typed", typed);
		Messenger.Invoke("MenuRules.plain");
		Messenger<int>.Invoke("MenuRules.typed", 10);
		Assert.Equal(33, calls);
	}

	/// <summary>
	/// A package of its own with no levels, openLevelCount 4 and demoLevelCount 5, whose stored
	/// values the rule tests read and write.
	/// </summary>
	static PackageInfo Package()
	{
		return new PackageInfo { name = "RulePack", androidID = "rulepack", demoLevelCount = 5, openLevelCount = 4,
			levels = new LevelInfo[0] };
	}
}
