// The menu side: loading, the main menu and its pages, levels, pausing, sound and the first-start prompts, one short
// test each, played from the start's scenes.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
	/// <summary>
	/// Path of the strings file written by UseStrings; it stays null in the tests that write none,
	/// so Dispose deletes a file only when one was written.
	/// </summary>
	string strings;

	/// <summary>
	/// Deletes any written strings file and then clears the cached Strings table, so a later test
	/// reads the language file afresh instead of this test's text.
	/// </summary>
	public override void Dispose()
	{
		if (strings != null)
			File.Delete(strings);
		ResetStrings();
		base.Dispose();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)] // no reply: the download fails (404), the loader shows the error and stays
	public void LoaderQuitsOnEscapeAndOpensTheMainSceneAfterTheDownload(bool served)
	{
		// Without a reply the bundle download fails, which is the 404 case of the data rows.
		if (served)
			LocalServer.Reply("levels.unity3d", "bundle");
		Application.LoadLevel("Loader");
		Loader loader = (Loader)Object.FindObjectOfType(typeof(Loader));
		// Escape is pressed while the loader is still up, and the quit call must already be logged
		// before the download outcome is checked.
		Press(KeyCode.Escape);
		Assert.True(Logged("Application.Quit"));
		Assert.Equal(served, Ride.Run(() => Application.loadedLevelName == ProductInfo.Instance.mainScene, 50));
		// A destroyed Unity object compares as false, so the loader is gone exactly when the
		// bundle was served and the main scene loaded.
		Assert.Equal(served, !loader);
		Assert.Equal(served ? "Wait a moment, please..." : "404 Not Found", loader.text.Text);
	}

	[Fact]
	public void AppIsOneAcrossScenesCountsLaunchesAndTheMenuKeepsOnlyThisProductsObjects()
	{
		StartToMenu();
		Assert.Equal("MainMenu", Ride.Panel());
		// Reloading the main menu in the same run must not count as a new start: there is still
		// one App, one session start and a launch count of 1.
		App.LoadMainMenu();
		Ride.Frames(5);
		Assert.Single(Object.FindObjectsOfType(typeof(App)));
		Assert.Single(PlayerLoop.Log.FindAll(line => line.Contains("startSession")));
		Assert.True(Logged("PlayGameServices.init("));
		Assert.Equal(1, GSApp.LaunchCount);
		// No billing, a demo with ads, Android: billing, not-billing and the iPhone's store objects go, the demo's stay.
		Assert.Null(Object.FindObjectOfType(typeof(AndroidInApp)));
		Assert.Null(Object.FindObjectOfType(typeof(AppleStoreKit)));
		Assert.Null(Object.FindObjectOfType(typeof(BillingObject)));
		Assert.Null(Object.FindObjectOfType(typeof(NotBillingObject)));
		Assert.NotNull(Object.FindObjectOfType(typeof(DemoContainer)));
		Assert.NotNull(Object.FindObjectOfType(typeof(FullGameButtonMainMenu)));
		// The dialogs were moved one unit towards the gui camera.
		Assert.Equal(-1f, YesNoPanel.Find().panel.transform.position.z);
		// Launch restarts the program on the same saved prefs, so the stored launch count goes
		// from 1 to 2.
		Launch();
		Assert.Equal(2, GSApp.LaunchCount);
	}

	[Fact]
	public void BackKeysMoveBackButtonsTrackPagesAndEscapeQuitsOnYes()
	{
		StartToMenu();
		// Each pair is the button tapped and the panel it opens; the third button opens a panel
		// with a different name, and the page view is tracked under that panel name.
		foreach (string[] page in new[] { new[] { "Options", "Options" }, new[] { "Info", "Info" }, new[] { "GetMoreGames", "QUARORIO" } }) {
			Ride.Tap(page[0]);
			Assert.Equal(page[1], Ride.Panel());
			Assert.True(Logged("trackPageView, /MainMenu/" + page[1] + ")"));
			// Clearing the log makes the next checks see only what the back step logged.
			PlayerLoop.Log.Clear();
			Ride.Tap("Back");
			Assert.Equal("MainMenu", Ride.Panel());
			// The on-screen Back logs a gui-button back, while Escape on the same page logs an
			// android-button back.
			Assert.True(Logged(page[1] + " back gui button") && Logged("trackPageView, /MainMenu)"));
			Ride.Tap(page[0]);
			Press(KeyCode.Escape);
			Assert.Equal("MainMenu", Ride.Panel());
			Assert.True(Logged(page[1] + " back android button"));
		}
		// From the Play page Escape returns to the menu; a second Escape on the menu only asks,
		// and the quit is logged after Yes.
		Ride.Tap("Play");
		PlayerLoop.Log.Clear();
		Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Ride.Panel());
		Assert.True(Logged("trackPageView, /MainMenu)"));
		Press(KeyCode.Escape);
		Assert.Equal("YesNo", Ride.Panel());
		Assert.False(Logged("Application.Quit"));
		Ride.Tap("Yes");
		Assert.True(Logged("Application.Quit"));
	}

	[Fact]
	public void PlayOpensLevelsOfTheOnlyPackageOrPagesPackagesTwoByTwo()
	{
		StartToMenu();
		// With the product's single package, Play skips the package list and goes straight to the
		// levels.
		Ride.Tap("Play");
		Assert.Equal("Levels", Ride.Panel());
		UIPanelManager.instance.MoveBack();
		// Five packages share the first package's levels and only the last one is bought, so the
		// paging and locks can be checked.
		PackageInfo[] packages = new PackageInfo[5];
		for (int i = 0; i < packages.Length; i++)
			packages[i] = new PackageInfo { name = "Pack" + i, androidID = "pack" + i, demoLevelCount = 5,
				levels = ProductInfo.Instance.packages[0].levels };
		packages[4].Purchased = true;
		ProductInfo.Instance.packages = packages;
		Ride.Tap("Play");
		Ride.Frames(10);
		Assert.Equal("Packages", Ride.Panel());
		// The first page holds packages 0 to 3, all locked, so Next leaves one button on the last
		// page, package 4, which is unlocked.
		Assert.Equal(4, All<PackageButton>().Length);
		Assert.All(All<PackageButton>(), button => Assert.True(button.lockObject.activeSelf));
		Assert.False(Ride.Button("Prev").controlIsEnabled);
		Ride.Tap("Next");
		PackageButton last = Assert.Single(All<PackageButton>());
		Assert.Equal(4, last.packageIndex);
		Assert.False(last.lockObject.activeSelf);
		Assert.False(Ride.Button("Next").controlIsEnabled);
		Ride.Tap(last.GetComponent<UIButton>());
		Assert.Equal("Levels", Ride.Panel());
		// Tapping a package button makes its index the current package before the levels open.
		Assert.Equal(4, App.CurrentPackageIndex);
		Ride.Tap("Back");
		Assert.Equal("Packages", Ride.Panel());
		// Back from the levels returns to the package list, and Escape there goes on to the main
		// menu.
		Assert.True(Logged("Levels back gui button"));
		Press(KeyCode.Escape);
		Assert.Equal("MainMenu", Ride.Panel());
	}

	[Fact]
	public void LevelsPageFourByThreeLockAndColourAndOpenAskToUnlockOrCallForAction()
	{
		// Level 0 is passed with 2 of its 3 bonuses taken, which is why its stars show taken,
		// taken, untaken.
		ProductInfo.Instance.packages[0].levels[0].Pass(30f, 100, 3, 2);
		StartToMenu();
		Ride.Tap("Play"); // the balance (0) sets the passed level to DownloadCount: 5
		Ride.Frames(10);
		LevelButton[] page = All<LevelButton>();
		// A page holds 12 level buttons, four by three.
		Assert.Equal(12, page.Length);
		Assert.False(Ride.Button("Prev").controlIsEnabled);
		// Level 5 is open with white text, level 6 is locked with red text, and level 11 has gray
		// text.
		Assert.False(Level(5).lockObject.activeSelf);
		Assert.True(Level(6).lockObject.activeSelf);
		Assert.Equal(Color.white, Level(5).GetComponent<UIButton>().spriteText.color);
		Assert.Equal(Color.red, Level(6).GetComponent<UIButton>().spriteText.color);
		Assert.Equal(Color.gray, Level(11).GetComponent<UIButton>().spriteText.color);
		LevelButton first = Level(0);
		Assert.Equal(new[] { first.takenMaterial, first.takenMaterial, first.untakenMaterial },
			Array.ConvertAll(first.stars, star => star.sharedMaterial));
		// Level 1 has not been passed, so its stars are hidden.
		Assert.False(Level(1).stars[0].enabled);

		// Three Next taps reach the fourth page; at 12 a page that page starts at level 36, and 8
		// buttons there mean levels 36 to 43, with Next disabled.
		for (int i = 0; i < 3; i++)
			Ride.Tap("Next");
		Assert.Equal(8, All<LevelButton>().Length);
		Assert.False(Ride.Button("Next").controlIsEnabled);
		// Levels 42, 41 and 40 lead to different prompts: the call-for-action panel, then BuyFree
		// answered Yes (offers shown), then BuyFree answered No (store link opened).
		Ride.Tap(Level(42).GetComponent<UIButton>());
		Assert.Equal("CallForAction", Ride.Panel());
		UIPanelManager.instance.MoveBack();
		Ride.Frames(10);
		Ride.Tap(Level(41).GetComponent<UIButton>());
		Assert.Equal("BuyFree", Ride.Panel());
		Ride.Tap("Yes");
		Assert.True(Logged("TokenAds.ShowOffers()"));
		Ride.Frames(10);
		Ride.Tap(Level(40).GetComponent<UIButton>());
		Ride.Tap("No");
		Assert.True(Logged("OpenURL market://"));

		for (int i = 0; i < 3; i++)
			Ride.Tap("Prev");
		// Scene names count from one, so level index 2 loads the scene named Level3.
		Ride.Tap(Level(2).GetComponent<UIButton>());
		Assert.Equal("Level3", Application.loadedLevelName);
		// Loading index 7, past the open levels that end at 5, must send the player back to the
		// main menu with the BuyFree prompt.
		App.LoadLevel(7);
		Ride.Frames(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("BuyFree", Ride.Panel());
	}

	[Fact]
	public void EscapeOrLostFocusPausesContinueResumesRestartReloadsExitShowsAnAd()
	{
		StartLevel(0);
		Assert.Equal("Level 1", GameObject.Find("LevelLabel").GetComponent<SpriteText>().Text);
		// Both Escape and a lost focus pause the game by setting the time scale to 0, and Continue
		// sets it back to 1.
		Press(KeyCode.Escape);
		Assert.Equal("GamePause", Ride.Panel());
		Assert.Equal(0f, Time.timeScale);
		Ride.Tap("Continue");
		Assert.Equal("Game", Ride.Panel());
		Assert.Equal(1f, Time.timeScale);
		PlayerLoop.Focus(false);
		Assert.Equal("GamePause", Ride.Panel());
		Controller before = Controller.sharedController;
		Ride.Tap("Restart");
		// Restart rebuilds the level, so the wait ends only when a different controller is live
		// and the game panel is back.
		Assert.True(Ride.Run(() => Ride.Panel() == "Game" && Controller.sharedController && Controller.sharedController != before, 500));
		Assert.Equal("Level1", Application.loadedLevelName);
		PlayerLoop.Focus(false);
		Assert.Equal(0f, Time.timeScale);
		// Exit from the pause must restore the time scale to 1 and show an interstitial on the way
		// back to the menu.
		Ride.Tap("Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Logged("ShowInterstitial"));
	}

	[Fact]
	public void MusicIsOnePlayerAcrossScenesAndEffectsOffSilenceEffectsQueueMuteAndEngine()
	{
		StartToMenu();
		Music music = Assert.Single(All<Music>());
		// In the menu only one music source is audible, and it holds the menu clip.
		Assert.Equal("menu music", Assert.Single(music.GetComponents<AudioSource>(), source => source.volume > 0).clip.name);
		App.CurrentPackageIndex = 0;
		App.LoadLevel(0);
		// Sixty frames let the cross-fade into the level track finish, so the same Music object is
		// left with one source holding the level clip.
		Ride.Frames(60);
		Assert.Same(music, Assert.Single(All<Music>()));
		Assert.Equal("Level1 music", Assert.Single(music.GetComponents<AudioSource>()).clip.name);

		AudioSource engine = Array.Find(((Engine)Object.FindObjectOfType(typeof(Engine))).GetComponents<AudioSource>(),
			source => source.clip && source.clip.name.StartsWith("gear"));
		AudioSource muted = ((EffectsMute)Object.FindObjectOfType(typeof(EffectsMute))).audio;
		// With effects on, a one-shot play creates a temporary "One shot audio" object.
		Effects.PlayClipAtPoint(new AudioClip("heard"), Vector3.zero);
		Assert.NotNull(GameObject.Find("One shot audio"));
		Ride.Frames(60);
		Assert.Equal(1f, engine.volume);
		Assert.Equal(1f, muted.volume);

		// After effects are turned off, NeedUpdate applies the change; within one frame the
		// one-shot and the queued sound are dropped, and the engine and muted sources go to volume
		// 0.
		UserPrefs.Effects = false;
		Effects.NeedUpdate();
		SoundQueue.PlayClipAtPoint(new AudioClip("queued"), Vector3.zero);
		Effects.PlayClipAtPoint(new AudioClip("unheard"), Vector3.zero);
		Ride.Frame();
		Assert.Null(GameObject.Find("One shot audio"));
		Assert.DoesNotContain(SoundQueue.Instance.sources, source => source.clip.name == "queued");
		Assert.Equal(0f, engine.volume);
		Assert.Equal(0f, muted.volume);
	}

	[Fact]
	public void FirstStartAsksControlsAndFacebookThenAHouseAdEverySecondStartAndRatePrompts()
	{
		Launch();
		// With fresh prefs the first start asks for the control type; isFacebook is set before the
		// choice so that the yes/no question follows it.
		Assert.Equal("ChoiseControl", Ride.Panel());
		ProductInfo.Instance.isFacebook = true;
		Ride.Tap("Buttons");
		Assert.True(UserPrefs.Buttons);
		Assert.Equal("YesNo", Ride.Panel());
		Ride.Tap("Yes");
		Assert.True(Facebook.Enabled);
		Assert.Equal("MainMenu", Ride.Panel());
		// RateUs counts menu starts and asks on the fifth.
		PlayerPrefs.SetInt("RateUs", 4);
		// The RateUs component is put on a new object and borrows its panel from the
		// control-choice object.
		new GameObject("RateUs").AddComponent<RateUs>().panel = ((ChoiseControl)Object.FindObjectOfType(typeof(ChoiseControl))).panelRateUs;
		Ride.Frames(10);
		Assert.Equal("RateUs", Ride.Panel());
		Ride.Tap("DoNotRate");
		Assert.Equal("MainMenu", Ride.Panel());

		// The ad list is a single line of fields separated by plus signs, and the second field
		// becomes the ad title; the image is served too, so the second start can show the ad
		// panel.
		LocalServer.Reply("ads.txt", "7+Try Racer+http://gamefiles.example/ad7.png+market://details?id=racer");
		LocalServer.Reply("ad7.png", "image");
		Launch();
		Assert.Equal("Ad", Ride.Panel());
		Assert.Equal("Try Racer", ((UIAd)Object.FindObjectOfType(typeof(UIAd))).title.Text);

		// The counters are saved before the third start so that it opens the rate prompt; AppUses
		// reads 6 afterwards because the start adds one.
		PlayerPrefs.SetInt("GameCount", 4);
		PlayerPrefs.SetInt("AppUses", 5);
		PlayerPrefs.Save();
		Launch();
		Assert.Equal("RateUs", Ride.Panel());
		Assert.True(Logged("RateUSPlugInActivity.CallStatic(popup"));
		Assert.Equal(6, PlayerPrefs.GetInt("AppUses"));
	}

	[Fact]
	public void StringsReadTheDeviceLanguageAndLocalizedSwapsLabelsOnce()
	{
		// The second line maps the translated word again, so a label that stays "Spielen" proves
		// each label is swapped only once.
		strings = UseStrings(SystemLanguage.German, "Play=Spielen\nSpielen=Again\n");
		GameObject root = new GameObject("Labels");
		root.AddComponent<Localized>();
		SpriteText play = Scenes.Make<SpriteText>("Play", root.transform);
		play.Text = "Play";
		TextMesh other = Scenes.Make<TextMesh>("Other", root.transform);
		other.text = "Options";
		Ride.Frames(3);
		Assert.Equal("Spielen", play.Text);
		// A label with no entry in the file keeps its text, and Localized removes itself after the
		// swap.
		Assert.Equal("Options", other.text);
		Assert.Null(root.GetComponent<Localized>());
	}

	#region helpers
	/// <summary>
	/// Holds the key for one frame and then releases it; no frame runs after the release, so the
	/// key-up is seen on the caller's next frame.
	/// </summary>
	static void Press(KeyCode key)
	{
		PlayerLoop.KeyDown(key);
		Ride.Frame();
		PlayerLoop.KeyUp(key);
	}

	/// A new start of the program on the same PlayerPrefs file, up to the main scene's first panels.
	static void Launch()
	{
		PlayerLoop.Reset();
		Scenes.Register();
		LoadToMenu();
	}

	/// <summary>
	/// The value is cast through object because T has no constraint and found is typed as Object.
	/// </summary>
	static T[] All<T>()
	{
		return Array.ConvertAll(Object.FindObjectsOfType(typeof(T)), found => (T)(object)found);
	}

	/// <summary>
	/// Returns null when the index is not among the buttons on the current page.
	/// </summary>
	static LevelButton Level(int index)
	{
		return Array.Find(All<LevelButton>(), button => button.levelIndex == index);
	}

	/// Writes strings.<language>.txt into the output's Resources and makes it the device language.
	internal static string UseStrings(SystemLanguage language, string text)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "strings." + language + ".txt");
		File.WriteAllText(file, text);
		// The device language is set before the cache is cleared, so the next read of Strings
		// loads this language's file.
		Application.systemLanguage = language;
		ResetStrings();
		return file;
	}

	internal static void ResetStrings()
	{
		// Sets the private static cache field to null through reflection, which makes Strings load
		// its table again on next use.
		typeof(Strings).GetField("localized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}
	#endregion
}
