// Test helpers: each test starts from a fresh engine, a fresh PlayerPrefs file and the start's scenes, and fails if a
// script threw.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		PlayerLoop.Reset();
		LocalServer.Start();
		PlayerPrefs.FilePath = prefs;
		PlayGameServices.Reset();
		TokenAds.Reset();
		// Statics of the game that an earlier test may have left behind, as a new start of the program has them.
		Controller.checkpointInfo = null;
		App.isRestart = App.showPurchase = App.showCallForAction = false;
		App.numberOfFinishedLevels = App.numberOfDeath = App.numberOfDeathInLevel = 0;
		FullScreenAd.finishCount = 0;
		AarkiManager.checkBalanace = false;
		App.CurrentPackageIndex = 0;
		FullScreenAd.isShowingFullScreenAd = true;
		SetStatic(typeof(FullScreenAd), "AdInfos", null);
		SetStatic(typeof(FullScreenAd), "index", 0);
		SetStatic(typeof(AndroidAdMob), "bannerInfos", null);
		AndroidAdMob.banner = null;
		Effects.NeedUpdate();
		Scenes.Register();
	}

	public virtual void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// The loader, served the level bundle, run up to the main scene's first panels.
	protected static void LoadToMenu()
	{
		LocalServer.Reply("levels.unity3d", "bundle");
		Application.LoadLevel("Loader");
		Assert.True(Ride.Run(() => Application.loadedLevelName == ProductInfo.Instance.mainScene && Ride.Panel() != null, 3000));
		Ride.Frames(20);
	}

	/// The main menu after the loader, with the first start's control choice answered (on-screen buttons).
	protected static void StartToMenu()
	{
		LoadToMenu();
		if (Ride.Panel() == "ChoiseControl")
			Ride.Tap("Buttons");
		Ride.Frames(5);
	}

	/// A level scene loaded through the game (App.LoadLevel), the Game panel up.
	protected static void StartLevel(int index)
	{
		StartToMenu();
		App.CurrentPackageIndex = 0;
		App.LoadLevel(index);
		Assert.True(Ride.Run(() => Ride.Panel() == "Game" && Controller.sharedController, 500));
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, value);
	}

	protected static bool Logged(string text)
	{
		return PlayerLoop.Log.Exists(line => line.Contains(text));
	}
}
