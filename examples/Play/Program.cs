// The start: plays one session as a player would (the loader, the main menu, level 1 from the start line over a
// bonus and a checkpoint to the finish, back to the menu, quit) with Ride doing physics' part. The console shows
// the game's own log lines and, marked "==", the results read from the game's classes. PlayerPrefs are saved to a
// file beside the program, so a second run remembers the first.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		// Without a proxy setting, the level bundle that the loader needs comes from a server on this machine; every
		// other address answers 404, as offline.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTP_PROXY"))) {
			LocalServer.Start();
			LocalServer.Reply("levels.unity3d", "bundle");
		}
		Scenes.Register();
		Application.LoadLevel("Loader");
		string menu = ProductInfo.Instance.mainScene;
		List<string> loading = new List<string>();
		bool menuUp = Ride.Run(() => {
			Loader loader = (Loader)UnityEngine.Object.FindObjectOfType(typeof(Loader));
			if (loader && !loading.Contains(loader.text.Text))
				loading.Add(loader.text.Text);
			return Application.loadedLevelName == menu && Ride.Panel() != null;
		}, 3000);
		Say("loader showed: " + string.Join(" | ", loading));
		if (!menuUp)
			return Stop("the main menu did not come up");
		Ride.Frames(50);
		LevelInfo level = App.CurrentPackage.levels[0];
		Say(string.Format("main menu, launch {0}; level 1 so far: passed {1}, best time {2:0.00} s, points {3}",
			GSApp.LaunchCount, level.Passed, level.Time, level.Points));

		// The first start's prompts: the control choice (on-screen buttons), the Facebook question, the rate prompt.
		for (int i = 0; i < 5 && Ride.Panel() != "MainMenu"; i++) {
			string panel = Ride.Panel();
			Say("prompt " + panel);
			if (panel == "ChoiseControl")
				Ride.Tap("Buttons");
			else if (panel == "YesNo")
				Ride.Tap("No");
			else if (panel == "RateUs")
				Ride.Tap("DoNotRate");
			else if (panel == "Ad")
				Ride.Tap("NoThanks");
			Ride.Frames(10);
		}
		if (Ride.Panel() != "MainMenu")
			return Stop("the main menu is not shown but " + Ride.Panel());

		Ride.Tap("Play");
		Ride.Frames(15);
		Say("panel " + Ride.Panel());
		UIButton first = null;
		foreach (LevelButton button in UnityEngine.Object.FindObjectsOfType(typeof(LevelButton)))
			if (button.levelIndex == 0)
				first = button.GetComponent<UIButton>();
		if (!first)
			return Stop("no button for level 1");
		Ride.Tap(first);
		if (!Ride.Run(() => Ride.Panel() == "Game" && Controller.sharedController, 500))
			return Stop("level 1 did not start");
		Say("level " + Application.loadedLevelName + " started");

		// The ride's own result, read from the Controller when the game announces the finish.
		string ride = null;
		Messenger<Bike>.AddListener("Finished", bike => {
			Controller c = Controller.sharedController;
			ride = string.Format("this ride: {0:0.00} s, {1} points, bonuses {2}", c.distanceTime, c.Points, c.distanceBonus);
		});
		// Hold the throttle (Space: throttle, and a jump whenever a wheel is on the ground).
		PlayerLoop.KeyDown(KeyCode.Space);
		bool finished = Ride.Run(() => Ride.Panel() == "Finish" || Ride.Panel() == "Fail", 3000);
		PlayerLoop.KeyUp(KeyCode.Space);
		if (!finished || Ride.Panel() != "Finish")
			return Stop("the ride did not reach the finish screen (panel " + Ride.Panel() + ")");

		Say("finish screen; " + ride);
		Say(string.Format("stored for level 1: best time {0:0.00} s, points {1}, bonuses {2}/{3}, passed {4}",
			level.Time, level.Points, level.TakedBonusCount, level.BonusCount, level.Passed));
		Say("package passed level " + App.CurrentPackage.PassedLevel + ", all scores " + App.CalculateScores());
		Ride.Frames(50);
		Ride.Tap("Exit");
		Ride.Run(() => Application.loadedLevelName == menu, 200);
		Ride.Frames(25);
		Say("back in " + Application.loadedLevelName + ", panel " + Ride.Panel());
		PlayerLoop.Quit();
		int exceptions = PlayerLoop.Log.FindAll(line => line.StartsWith("Exception")).Count;
		if (exceptions > 0)
			Say(exceptions + " script exceptions logged");
		Say("launch " + GSApp.LaunchCount + " (PlayerPrefs: " + PlayerPrefs.FilePath + ")");
		return 0;
	}

	static void Say(string line)
	{
		Console.WriteLine("== " + line);
	}

	static int Stop(string reason)
	{
		Say("stopped: " + reason);
		return 1;
	}
}
