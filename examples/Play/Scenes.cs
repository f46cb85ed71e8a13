// The start, the host's part: builds the scenes the engine would load from its scene files (which we don't
// have) and the prefabs the scripts load or copy, wiring their fields as the scenes do. The scripts stay as they are.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene builders share this state. roots collects each parentless object made since the last Wake.
/// mainUnlock and levelsUnlock carry two buttons from the one GuiObjects build to every later
/// MenuScene call. Each builder ends with Wake, and Asset takes prefab roots out of roots so no
/// Wake activates them.
/// </summary>
public static class Scenes
{
	// Roots built by the running builder; they wake (Awake, OnEnable) together once everything is wired.
	static readonly List<GameObject> roots = new List<GameObject>();
	// The unlock buttons of the kept Gui, which each main scene's App and offer-wall listeners remove.
	static UIButton mainUnlock, levelsUnlock;

	/// <summary>
	/// Must run before the first Application.LoadLevel, as Program does. It maps scene names to
	/// builders, then builds the two prefabs while no builder is running.
	/// </summary>
	public static void Register()
	{
		PlayerLoop.RegisterScene("Loader", LoaderScene);
		// The menu's name comes from ProductInfo, the same value Program compares with
		// Application.loadedLevelName to know the menu is up.
		PlayerLoop.RegisterScene(ProductInfo.Instance.mainScene, MenuScene);
		// Screens a developer opens with Application.LoadLevel, not reached from the menu.
		PlayerLoop.RegisterScene("SysInfo", () => DeveloperScreen<SysInfo>());
		PlayerLoop.RegisterScene("TokenAdsSample", () => DeveloperScreen<TokenAdsSample>());
		// Any name not registered above falls to LevelScene, which gets the name and uses it only
		// to name the level's music clip.
		PlayerLoop.RegisterDefaultScene(LevelScene);
		// The prefabs are made here so they exist before any scene asks for them; Asset removes
		// each root from roots, so the loader's Wake leaves them inactive.
		RiderBikePrefab();
		// Make adds the new App root to roots and Asset removes it again; this prefab is separate
		// from the App that MenuScene makes on each menu load.
		Asset(Make<App>("App", null), "App");
	}

	#region helpers
	/// A new object under parent (a root is built inactive, so nothing wakes before Wake), with T added.
	public static T Make<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		// AddComponent runs while the object sits in an inactive tree, so the new script's Awake
		// waits until Wake activates the root.
		return Make(name, parent, x, y, z).AddComponent<T>();
	}

	public static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// A child copies its parent's layer at creation. For example, Gui's layer is set right
		// after it is made, so every object later made under it gets Const.Gui without setting it.
		if (parent) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		} else {
			// A root starts inactive and children made under it stay in that inactive tree, so a
			// scene can be wired completely before any script wakes.
			go.SetActiveRecursively(false);
			roots.Add(go);
		}
		// Coordinates are local: under a parent they are offsets, and for a root they are world
		// positions.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// Activates the roots built since the last call: the scene's Awake and OnEnable run now, Start on the next frame.
	static void Wake()
	{
		// The list is copied and cleared before anything is activated. Any Make call during the
		// Awake and OnEnable calls that follow then lands in a fresh list and waits for the next
		// Wake.
		GameObject[] built = roots.ToArray();
		roots.Clear();
		// A root that was destroyed, or has since been parented under another object, is skipped;
		// it wakes along with its new parent.
		foreach (GameObject go in built)
			if (go && !go.transform.parent)
				go.SetActiveRecursively(true);
	}

	/// Makes the tree of part (built inactive, so nothing woke) a prefab: out of the scene, its copies active, found
	/// under path by Resources.Load when a path is given.
	public static T Asset<T>(T part, string path = null) where T : Component
	{
		// transform.root is used, so passing a component deep in the tree, such as the bike, still
		// turns the whole tree into the prefab.
		GameObject root = part.transform.root.gameObject;
		// Without this removal the next Wake would activate the prefab's root in the scene as a
		// live object.
		roots.Remove(root);
		PlayerLoop.MakeAsset(root, path);
		return part;
	}

	/// An EZ GUI button with a label that calls target.method when tapped.
	public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method)
	{
		return Control<UIButton>(name, parent, target, method);
	}

	/// <summary>
	/// The label child is named "Label" and the button's text is its own name. A tap invokes
	/// methodToInvoke on scriptWithMethodToInvoke, and target may be null here when a caller sets
	/// it afterwards.
	/// </summary>
	static B Control<B>(string name, Transform parent, MonoBehaviour target, string method) where B : UIButton
	{
		B button = Make<B>(name, parent);
		button.spriteText = Make<SpriteText>("Label", button.transform);
		button.Text = name;
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	/// An EZ GUI page button: calls target.method when tapped, then brings in the page, or moves back without one.
	static UIBtnChangePanel PageButton(string name, Transform parent, MonoBehaviour target, string method, string page = null)
	{
		UIBtnChangePanel button = Control<UIBtnChangePanel>(name, parent, target, method);
		// Without a page the button moves back. For example, each Back button passes no page,
		// while the main menu's "Options" passes "Options" and brings in the panel of that name.
		button.changeType = page == null ? UIBtnChangePanel.CHANGE_TYPE.MOVE_BACK : UIBtnChangePanel.CHANGE_TYPE.BRING_IN;
		button.panel = page;
		return button;
	}

	static UIBtnChangePanel PageButton<T>(string name, Transform parent, string page) where T : MonoBehaviour
	{
		// The target is null at first because the script that takes the tap is added to the
		// button's own object on the next line.
		UIBtnChangePanel button = PageButton(name, parent, null, "Execute", page);
		button.scriptWithMethodToInvoke = button.gameObject.AddComponent<T>();
		return button;
	}

	/// The Back button of a page: moves back, calling the page's back script (EscapeBack* with Execute) if it has one.
	static void Back(Component page, MonoBehaviour back = null)
	{
		// With no back script the method name is null too, so the button only moves back and
		// invokes nothing.
		PageButton("Back", page.transform, back, back ? "Execute" : null);
	}

	/// Next or Prev: a MessageSender sends its name up to the page's controller.
	static UIButton Sender(string name, Transform parent)
	{
		UIButton button = Button<MessageSender>(name, parent, "Execute");
		// The sender's method name equals the button name, so "Next" and "Prev" each send their
		// own message.
		button.GetComponent<MessageSender>().methodName = name;
		return button;
	}

	/// Arrow-key focus for the panel's buttons (kept on keyboard phones only).
	static void Focus(Component panel)
	{
		// Each focused panel gets its own XPPanel and its own select clip.
		panel.gameObject.AddComponent<XPPanel>().selectClip = new AudioClip("select", 0.2f);
	}

	/// A button whose own script T (added to it) takes the tap.
	public static UIButton Button<T>(string name, Transform parent, string method) where T : MonoBehaviour
	{
		UIButton button = Button(name, parent, null, method);
		// Same pattern as the page button above: the new script on the button object itself
		// becomes the target of the tap.
		button.scriptWithMethodToInvoke = button.gameObject.AddComponent<T>();
		return button;
	}

	/// A panel of the panel manager: hidden at load by the game's own Deactivated.
	static UIPanel Panel(string name, Transform manager)
	{
		// Made under the panel manager, so a panel inherits the Gui layer. Its object name is what
		// Ride.Panel reports, which is why Program compares against names like "MainMenu", "Game"
		// and "Finish".
		GameObject go = Make(name, manager);
		go.AddComponent<Deactivated>();
		go.AddComponent<Localized>();
		return go.AddComponent<UIPanel>();
	}

	static SpriteText Text(string name, Transform parent, string text = "")
	{
		SpriteText label = Make<SpriteText>(name, parent);
		label.Text = text;
		return label;
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip(name + (i + 1), 1f);
		return clips;
	}

	static MeshRenderer Shape(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		MeshRenderer renderer = Make<MeshRenderer>(name, parent, x, y, z);
		renderer.gameObject.AddComponent<MeshFilter>();
		// Each shape gets a new Material, so no two shapes share one.
		renderer.material = new Material();
		return renderer;
	}

	static ParticleEmitter Emitter(string name, Transform parent)
	{
		ParticleEmitter emitter = Make<ParticleEmitter>(name, parent);
		// An emitter always comes with an animator on the same object.
		emitter.gameObject.AddComponent<ParticleAnimator>();
		return emitter;
	}

	static Camera MainCamera(float x, float y, float z)
	{
		Camera camera = Make<Camera>("Main Camera", null, x, y, z);
		// The "MainCamera" tag is what Camera.main looks up, so each scene builder makes its own
		// tagged camera.
		camera.tag = "MainCamera";
		return camera;
	}
	#endregion

	#region Loader
	static void LoaderScene()
	{
		MainCamera(0, 0, -10);
		Loader loader = Make<Loader>("Loader", null);
		loader.bar = Make<UIProgressBar>("Bar", loader.transform, 0, -40);
		// Program samples this label each frame while the loader runs; the text starts at
		// "Download levels...".
		loader.text = Text("Text", loader.transform, "Download levels...");
		loader.message = Text("Message", loader.transform, "Downloading the levels needs an internet connection.");
		// A separate root, so it wakes with the loader in the same Wake.
		Make<AndroidInApp>("AndroidInApp", null);
		Wake();
	}
	#endregion

	#region Main menu
	/// <summary>
	/// On a return from a level the Gui from the first build still exists, so only this scene's own
	/// roots are rebuilt, and the stored unlock buttons are wired into the new App and listeners.
	/// </summary>
	static void MenuScene()
	{
		MainCamera(0, 1, -10);
		// Runs before App is made so that, on the first build, mainUnlock and levelsUnlock are
		// already set when they are copied into the new objects below.
		if (!Gui.instance)
			GuiObjects();
		App app = Make<App>("App", null);
		app.mainUnlockForFree = mainUnlock;
		app.levelsUnlockForFree = levelsUnlock;
		Make<MainSceneEvent>("MainSceneEvent", null);
		Make<MenuController>("MenuController", null).music = new AudioClip("menu music", 60f);
		// CountryDetection and InterAdCheck share one object, and the check's field points at its
		// sibling.
		GameObject inter = Make("InterAdCheck", null);
		CountryDetection detection = inter.AddComponent<CountryDetection>();
		detection.saveCountryCode = true;
		inter.AddComponent<InterAdCheck>().countryDetection = detection;
		Make<InterBannerCheck>("InterBannerCheck", null);
		Make<AndroidAdMob>("AndroidAdMob", null);
		// The same two unlock buttons go to App, AarkiManager and its listener, so three objects
		// each hold them.
		AarkiManager aarki = Make<AarkiManager>("AarkiManager", null);
		aarki.mainUnlockForFree = mainUnlock;
		aarki.levelsUnlockForFree = levelsUnlock;
		AarkiAndroidEventListener listener = aarki.gameObject.AddComponent<AarkiAndroidEventListener>();
		listener.mainUnlockForFree = mainUnlock;
		listener.levelsUnlockForFree = levelsUnlock;
		Make<FullScreenAd>("FullScreenAd", null);
		Make<popup>("popup", null);
		// The Facebook ad plugin calls this object's methods by its name.
		Make<FacebookAdManager>("FacebookAdManager", null);
		Make<WriteGameToSD>("WriteGameToSD", null);
		Wake();
	}

	/// The menus and the in-game screens: kept across scenes (Gui.Awake), so built with the first main scene only.
	static void GuiObjects()
	{
		Gui gui = Make<Gui>("Gui", null);
		// Set before any child is made, so the whole Gui tree inherits Const.Gui.
		gui.gameObject.layer = Const.Gui;
		Transform root = gui.transform;
		gui.guiCamera = Make<Camera>("GuiCamera", root, 0, 0, -10);
		gui.guiCamera.orthographic = true;
		// Orthographic size is half the view height, so the gui camera sees y from -160 to 160.
		// The layout numbers here fit inside it: menu buttons from 96 downwards, controls at -120
		// and -40.
		gui.guiCamera.orthographicSize = 160;
		// A root of its own rather than a Gui child, so its layer is set by hand before it becomes
		// the prefab gui.textSource.
		SpriteText notification = Make<SpriteText>("Notification", null, 0, 40, 0);
		notification.gameObject.layer = Const.Gui;
		notification.gameObject.AddComponent<MeshRenderer>().material = new Material();
		notification.gameObject.AddComponent<GuiFadeText>();
		gui.textSource = Asset(notification);

		UIPanelManager manager = Make<UIPanelManager>("PanelManager", root);
		Transform m = manager.transform;
		// The dialogs' scripts are looked up with FindObjectOfType, so they sit on an always active object.
		GameObject dialogs = Make("Dialogs", root);

		// Main menu
		Transform main = Panel("MainMenu", m).transform;
		Focus(main);
		// Program taps this by name to reach the level list.
		Button<PlayButton>("Play", main, "Execute");
		PageButton<ButtonTrack>("Options", main, "Options");
		PageButton<ButtonTrack>("Info", main, "Info");
		// The page button brings in the "QUARORIO" page and also carries a GetMoreGamesButton
		// script.
		PageButton<ButtonTrack>("GetMoreGames", main, "QUARORIO").gameObject.AddComponent<GetMoreGamesButton>();
		Button<ButtonTrack>("Scores", main, "Execute");
		Button<EscapeQuit>("Quit", main, "Execute");
		Button<GPlusButton>("GPlus", main, "Execute");
		Button<HighScoreButton>("HighScore", main, "Execute");
		Make<AppleStoreKit>("AppleStoreKit", main);
		Make<BillingObject>("Billing", main);
		Make<NotBillingObject>("NotBilling", main);
		Transform demo = Make<DemoContainer>("Demo", main).transform;
		// Kept in a static field for every later MenuScene call.
		mainUnlock = Button<UnlockLevelsButton>("UnlockForFree", demo, "Execute");
		Button<RemoveAdsButton>("RemoveAds", demo, "Execute");
		Button<FullGameButtonMainMenu>("FullGame", demo, "Execute");
		// One column, top to bottom, as the arrow keys go through it.
		float y = 120;
		// The argument true is needed because the whole Gui tree is still inactive; without it no
		// buttons would be found. The first button lands at y 96 and each next one 24 lower.
		foreach (UIButton button in main.GetComponentsInChildren<UIButton>(true))
			button.transform.localPosition = new Vector3(0, y -= 24, 0);

		// Packages
		UIPanel packages = Panel("Packages", m);
		PackagesController packs = packages.gameObject.AddComponent<PackagesController>();
		packages.gameObject.AddComponent<EscapeBack>();
		Focus(packages);
		// Next and Prev go to the controller's fields and also sit on the page as live buttons.
		packs.nextButton = Sender("Next", packages.transform);
		packs.prevButton = Sender("Prev", packages.transform);
		Back(packages);
		// A null parent makes the package button a root, so Asset can turn it into the copy
		// source, with its Lock child inside.
		UIButton packageButton = Button<PackageButton>("PackageButton", null, "OnPressed");
		packageButton.GetComponent<PackageButton>().lockObject = Make("Lock", packageButton.transform);
		packs.packageButtonSource = Asset(packageButton);

		// Levels
		UIPanel levels = Panel("Levels", m);
		LevelsController levelsController = levels.gameObject.AddComponent<LevelsController>();
		Focus(levels);
		levelsController.nextButton = Sender("Next", levels.transform);
		levelsController.prevButton = Sender("Prev", levels.transform);
		// The back script sits on the panel, and the Back button invokes its Execute before moving
		// back.
		Back(levels, levels.gameObject.AddComponent<EscapeBackLevels>());
		Button<FullGameButton>("FullGame", levels.transform, "Execute");
		levelsUnlock = Button<UnlockLevelsButtonLevels>("UnlockForFree", levels.transform, "Execute");
		UIButton levelButton = Button<LevelButton>("LevelButton", null, "OnPressed");
		LevelButton level = levelButton.GetComponent<LevelButton>();
		// Three stars in a row 12 units apart at x -12, 0 and 12, 14 units below the button's
		// centre.
		level.stars = new Renderer[] {
			Shape("Star1", levelButton.transform, -12, -14), Shape("Star2", levelButton.transform, 0, -14),
			Shape("Star3", levelButton.transform, 12, -14) };
		level.takenMaterial = new Material();
		level.untakenMaterial = new Material();
		// The lock is itself a tappable button, with its own UnlockLvlButton script.
		level.lockObject = Button<UnlockLvlButton>("Lock", levelButton.transform, "Execute").gameObject;
		levelsController.levelButtonSource = Asset(levelButton);

		// In game
		UIPanel game = Panel("Game", m);
		GuiGame guiGame = game.gameObject.AddComponent<GuiGame>();
		gui.guiGame = guiGame;
		guiGame.panel = game;
		// Only the "Buttons" set gets the two tilt buttons; the "Acceleration" set has throttle,
		// brake and jump.
		guiGame.buttonsUI = Controls("Buttons", game.transform, true);
		guiGame.accelerationUI = Controls("Acceleration", game.transform, false);
		guiGame.timeText = Make<TextMesh>("Time", game.transform, 0, 140);
		guiGame.screenshortButton = Button("Screenshot", game.transform, guiGame, "Screenshort");
		Button("Pause", game.transform, guiGame, "Pause");
		// Made as a root and turned into a prefab in one step, so only copies of the flash appear
		// on screen.
		guiGame.flashSource = Asset(Make<Flash>("Flash", null));
		guiGame.flashClip = new AudioClip("flash", 0.5f);
		Make<Note>("Hint", game.transform, 0, -60);

		UIPanel pausePanel = Panel("GamePause", m);
		GuiPause pause = pausePanel.gameObject.AddComponent<GuiPause>();
		Button("Continue", pausePanel.transform, pause, "Continue");
		Button("Restart", pausePanel.transform, pause, "Restart");
		// Names repeat across panels ("Exit" is on the pause, fail and finish panels). Ride.Button
		// finds only active buttons, so a tap by name reaches the one on the panel shown.
		Button("Exit", pausePanel.transform, pause, "Exit");
		Button("FreeGames", pausePanel.transform, pause, "QUARORIO");

		UIPanel failPanel = Panel("Fail", m);
		ControllerFail fail = failPanel.gameObject.AddComponent<ControllerFail>();
		gui.fail = fail;
		fail.panel = failPanel;
		fail.music = new AudioClip("fail music", 30f);
		fail.crowd = Clips("crowd sigh", 2);
		fail.restartButton = Button("Restart", failPanel.transform, fail, "Restart");
		Button("StartOver", failPanel.transform, fail, "StartOver");
		Button("Exit", failPanel.transform, fail, "Exit");
		Button("FreeGames", failPanel.transform, fail, "QUARORIO");

		UIPanel finishPanel = Panel("Finish", m);
		ControllerFinish finish = finishPanel.gameObject.AddComponent<ControllerFinish>();
		gui.finish = finish;
		finish.panel = finishPanel;
		finish.music = new AudioClip("finish music", 30f);
		finish.crowd = Clips("crowd cheer", 2);
		Button("Next", finishPanel.transform, finish, "Next");
		Button("Restart", finishPanel.transform, finish, "Restart");
		Button("Exit", finishPanel.transform, finish, "Exit");
		Button<ShowLeaderBoard>("Leaderboard", finishPanel.transform, "Execute");

		// Dialogs
		YesNoPanel yesNo = dialogs.AddComponent<YesNoPanel>();
		yesNo.panel = Panel("YesNo", m);
		yesNo.text = Text("Text", yesNo.panel.transform);
		Button("Yes", yesNo.panel.transform, yesNo, "Yes");
		// Program taps "No" when this panel comes up on first start.
		Button("No", yesNo.panel.transform, yesNo, "No");

		BuyFreePanel buyFree = dialogs.AddComponent<BuyFreePanel>();
		buyFree.panel = Panel("BuyFree", m);
		Back(buyFree.panel, buyFree.panel.gameObject.AddComponent<EscapeBackLvlLevels>());
		buyFree.text = Text("Text", buyFree.panel.transform);
		Button("Yes", buyFree.panel.transform, buyFree, "Yes");
		Button("No", buyFree.panel.transform, buyFree, "No");
		// Besides Yes and No this dialog has a Close button and a Back button with its own back
		// script.
		Button("Close", buyFree.panel.transform, buyFree, "Execute");

		BuyFreeMainMenuPanel buyFreeMain = dialogs.AddComponent<BuyFreeMainMenuPanel>();
		buyFreeMain.panel = Panel("BuyFreeMainMenu", m);
		Back(buyFreeMain.panel, buyFreeMain.panel.gameObject.AddComponent<EscapeBackLvlMainMenu>());
		buyFreeMain.text = Text("Text", buyFreeMain.panel.transform);
		Button("Yes", buyFreeMain.panel.transform, buyFreeMain, "Yes");
		Button("No", buyFreeMain.panel.transform, buyFreeMain, "No");
		Button("RemoveAds", buyFreeMain.panel.transform, buyFreeMain, "Execute");

		MessageBox messageBox = dialogs.AddComponent<MessageBox>();
		messageBox.panel = Panel("MessageBox", m);
		messageBox.text = Text("Text", messageBox.panel.transform);
		// The dialog keeps a reference to its OK button.
		messageBox.button = Button("OK", messageBox.panel.transform, messageBox, "ButtonPressed");

		ImageQuestion imageQuestion = dialogs.AddComponent<ImageQuestion>();
		imageQuestion.panel = Panel("ImageQuestion", m);
		imageQuestion.text = Text("Text", imageQuestion.panel.transform);
		imageQuestion.image = Shape("Image", imageQuestion.panel.transform);
		Button("Yes", imageQuestion.panel.transform, imageQuestion, "Yes");
		Button("No", imageQuestion.panel.transform, imageQuestion, "No");

		UIPanel callForAction = Panel("CallForAction", m);
		callForAction.gameObject.AddComponent<CallForAction>().panel = callForAction;
		callForAction.gameObject.AddComponent<EscapeBack>();
		Button<FullGameButton>("FullGame", callForAction.transform, "Execute");
		Back(callForAction);

		// First start prompts: the control choice, the rate prompt and the house ad.
		ChoiseControl choise = dialogs.AddComponent<ChoiseControl>();
		choise.panel = Panel("ChoiseControl", m);
		Back(choise.panel, choise.panel.gameObject.AddComponent<EscapeBackChoiseControl>());
		Button("Tilt", choise.panel.transform, choise, "Tilt");
		// Program taps "Buttons" here, choosing the on-screen controls.
		Button("Buttons", choise.panel.transform, choise, "Buttons");
		// A second panel owned by the same ChoiseControl script; Program dismisses it with
		// "DoNotRate".
		choise.panelRateUs = Panel("RateUs", m);
		Button("RateNow", choise.panelRateUs.transform, choise, "RateNow");
		Button("DoNotRate", choise.panelRateUs.transform, choise, "DoNotRate");
		Button("DoNotRateAgain", choise.panelRateUs.transform, choise, "DoNotRateAgain");
		UIPanel adPanel = Panel("Ad", m);
		UIAd ad = adPanel.gameObject.AddComponent<UIAd>();
		// The ad script is reached both from ChoiseControl and from its own panel; Program closes
		// it with "NoThanks".
		choise.ad = ad;
		ad.panel = adPanel;
		ad.title = Text("Title", adPanel.transform);
		ad.image = Shape("Image", adPanel.transform);
		Button("Open", adPanel.transform, ad, "Open");
		Button("NoThanks", adPanel.transform, ad, "NoThanks");
		Button("Cancel", adPanel.transform, ad, "Cancel");

		// The dialogs sit one unit nearer the gui camera than the pages.
		MovePanels move = manager.gameObject.AddComponent<MovePanels>();
		// Only these five panels are listed; CallForAction and the first-start prompts are not, so
		// they keep the pages' depth.
		move.panels = new[] { yesNo.panel, buyFree.panel, buyFreeMain.panel, messageBox.panel, imageQuestion.panel };
		move.translation = new Vector3(0, 0, -1);

		// Pages reached from the main menu, each with its back key.
		Transform info = MenuPage<EscapeBackInfo>("Info", m);
		Button<FaceBookButton>("Facebook", info, "Execute");
		MenuPage<EscapeBackOptions>("Options", m);
		Transform more = MenuPage<EscapeBackQUARORIO>("QUARORIO", m);
		GameLink("RallyCross", "com.example.rallycross", more);
		GameLink("HillClimber", "com.example.hillclimber", more);
		Button<AppiaQUARORIO>("FreeGames", more, "Execute");
	}

	/// <summary>
	/// Returns the page's transform so callers can add buttons after the Back button.
	/// </summary>
	static Transform MenuPage<T>(string name, Transform manager) where T : MonoBehaviour
	{
		UIPanel page = Panel(name, manager);
		Back(page, page.gameObject.AddComponent<T>());
		return page.transform;
	}

	static void GameLink(string name, string androidID, Transform page)
	{
		// The button object is named after the game and carries the link script that holds the
		// Android ID.
		GameLinkButton link = Button<GameLinkButton>(name, page, "Execute").GetComponent<GameLinkButton>();
		link.name = name;
		link.androidID = androidID;
	}

	/// The on-screen controls: colliders in front of the gui camera that Controller hits with touch rays.
	static ControllerUI Controls(string name, Transform parent, bool tilt)
	{
		ControllerUI ui = Make<ControllerUI>(name, parent);
		// Throttle at (200, -120), brake at (-200, -120) and jump at (200, -40), in the controls'
		// local space.
		ui.throttleButton = Make<BoxCollider>("Throttle", ui.transform, 200, -120);
		ui.dragButton = Make<BoxCollider>("Brake", ui.transform, -200, -120);
		ui.jumpButton = Make<BoxCollider>("Jump", ui.transform, 200, -40);
		if (tilt) {
			ui.tiltLeftButton = Make<BoxCollider>("TiltLeft", ui.transform, -120, -120);
			ui.tiltRightButton = Make<BoxCollider>("TiltRight", ui.transform, -40, -120);
		}
		// All boxes get the same size after creation. For example, Throttle then covers x 170 to
		// 230 and y -150 to -90, since a box extends half its size each way.
		foreach (BoxCollider box in ui.GetComponentsInChildren<BoxCollider>(true))
			box.size = new Vector3(60, 60, 1);
		return ui;
	}
	#endregion

	#region Developer screens
	static void DeveloperScreen<T>() where T : MonoBehaviour
	{
		MainCamera(0, 0, -10);
		// The object is named after its script, for example "SysInfo".
		Make<T>(typeof(T).Name, null);
		Wake();
	}
	#endregion

	#region Level
	/// Any level: the start line at z=0, a bonus at 30, a checkpoint at 60, the finish at 100, on flat land.
	static void LevelScene(string name)
	{
		MainCamera(5, 2, -5);
		Controller controller = Make<Controller>("Controller", null);
		controller.music = new AudioClip(name + " music", 60f);
		controller.tapSource = controller.gameObject.AddComponent<AudioSource>();
		controller.selectClip = new AudioClip("select", 0.2f);
		controller.gameObject.AddComponent<EffectsMute>();
		Make<SpriteText>("LevelLabel", null, 0, 3).gameObject.AddComponent<LevelLabel>();

		// The box is centred at y -0.5 with height 1, so its top is y 0, and it spans z -20 to
		// 120, past the finish at 100. Ride.Wheels finds this collider by the Const.Land layer.
		BoxCollider land = Make<BoxCollider>("Land", null, 0, -0.5f, 50);
		land.gameObject.layer = Const.Land;
		land.size = new Vector3(10, 1, 140);
		land.gameObject.AddComponent<MeshRenderer>().material = new Material();

		PointStart start = Make<PointStart>("PointStart", null);
		Trigger(start, 10, 4, 1);
		// RiderPosition is 3 units before the start line on z, so a bike put there rolls across z
		// 0, where Ride's crossing test delivers PointStart's trigger.
		start.riderPosition = Make("RiderPosition", start.transform, 0, 0.5f, -3).transform;

		// Ride tests only z, so the bonus's height of 1 does not affect whether it is crossed.
		Bonus bonus = Make<Bonus>("Bonus", null, 0, 1, 30);
		Trigger(bonus, 1, 1, 1);
		bonus.clip = new AudioClip("bonus", 0.5f);
		// The bonus gets a prefab of sparks to copy, while the checkpoint below owns a live
		// emitter as its child.
		bonus.emitterSource = Asset(Emitter("BonusSparks", null));
		bonus.gameObject.AddComponent<MeshRenderer>().material = new Material();

		Checkpoint checkpoint = Make<Checkpoint>("Checkpoint", null, 0, 0, 60);
		Trigger(checkpoint, 10, 4, 1);
		checkpoint.clip = new AudioClip("checkpoint", 1f);
		checkpoint.emitter = Emitter("Sparks", checkpoint.transform);

		// A 10-wide gate like the start and the checkpoint, spanning the whole width of the land.
		Trigger(Make<PointFinish>("PointFinish", null, 0, 0, 100), 10, 4, 1);

		// Placed at z 104, four units past the finish line.
		Dashboard dashboard = Make<Dashboard>("Dashboard", null, 3, 2, 104);
		dashboard.construction = Shape("Construction", dashboard.transform);
		dashboard.timeValueText = Make<TextMesh>("TimeValue", dashboard.transform, 0, 0.5f);
		dashboard.pointsValueText = Make<TextMesh>("PointsValue", dashboard.transform, 0, 0);
		dashboard.deltaText = Make<TextMesh>("Delta", dashboard.transform, 0, -0.5f);
		Wake();
	}

	static void Trigger(Component point, float width, float height, float depth)
	{
		BoxCollider box = point.gameObject.AddComponent<BoxCollider>();
		// Every point is a trigger box, so it is crossed rather than stood on.
		box.isTrigger = true;
		box.size = new Vector3(width, height, depth);
	}
	#endregion

	#region RiderBike
	/// The bike with its rider, the prefab Controller loads by Resources.Load("RiderBike") and places at PointStart.
	static void RiderBikePrefab()
	{
		Bike bike = Make<Bike>("RiderBike", null);
		GameObject root = bike.gameObject;
		// Set before any child is made, so the wheels, the exhaust and the rider inherit
		// Const.Bike; the bones set Const.Rider themselves.
		root.layer = Const.Bike;
		root.AddComponent<Rigidbody>();
		root.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.8f, 1.6f);
		// Hit is read right after Bike is added, and this code never adds a Hit itself.
		Hit hit = bike.GetComponent<Hit>();
		hit.hit = Clips("bike hit", 3);
		bike.throttleClip = new AudioClip("throttle", 2f);
		bike.exhaust = Emitter("Exhaust", root.transform);
		RotationDetector detector = root.AddComponent<RotationDetector>();
		// The wheels sit 0.35 below the root and 0.7 ahead and behind. Each box is 0.7 tall, so
		// its half height of 0.35 is the drop Ride.Wheels uses to place the contact point.
		bike.frontWheel = MakeWheel("FrontWheel", root.transform, 0.7f, detector);
		bike.rearWheel = MakeWheel("RearWheel", root.transform, -0.7f, detector);
		// Hit is given both wheel colliders to ignore.
		hit.ignores = new Collider[] { bike.frontWheel.collider, bike.rearWheel.collider };
		Engine engine = root.AddComponent<Engine>();
		// The engine reads the rear wheel only.
		engine.wheel = bike.rearWheel;
		engine.gears = Clips("gear", 3);
		engine.switchGear = new AudioClip("switch gear", 0.3f);

		Rider rider = Make<Rider>("Rider", root.transform, 0, 0.4f, -0.1f);
		rider.bike = bike;
		bike.rider = rider;
		// The pelvis is the rider's root. Spine and legs hang from it, and head and arms hang from
		// the spine, giving 7 bones in all.
		Transform pelvis = MakeBone(rider, "Pelvis", rider.transform, 0, 0.3f, 0).transform;
		rider.root = pelvis;
		Transform spine = MakeBone(rider, "Spine", pelvis, 0, 0.3f, 0.1f).transform;
		MakeBone(rider, "Head", spine, 0, 0.35f, 0.05f);
		MakeBone(rider, "ArmLeft", spine, -0.2f, 0.15f, 0.2f);
		MakeBone(rider, "ArmRight", spine, 0.2f, 0.15f, 0.2f);
		MakeBone(rider, "LegLeft", pelvis, -0.15f, -0.3f, 0.1f);
		MakeBone(rider, "LegRight", pelvis, 0.15f, -0.3f, 0.1f);
		// The path "RiderBike" is the name Resources.Load is given for this prefab.
		Asset(bike, "RiderBike");
	}

	static Rigidbody MakeWheel(string name, Transform bike, float z, RotationDetector detector)
	{
		Rigidbody body = Make<Rigidbody>(name, bike, 0, -0.35f, z);
		body.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.7f, 0.7f);
		body.gameObject.AddComponent<Wheel>().dirt = Emitter("Dirt", body.transform);
		WheelHit wheelHit = body.gameObject.AddComponent<WheelHit>();
		wheelHit.hit = Clips(name + " hit", 2);
		// Every wheel shares the one RotationDetector on the bike's root.
		wheelHit.detector = detector;
		// Each wheel gets its own Tracker with a new Material.
		body.gameObject.AddComponent<Tracker>().material = new Material();
		return body;
	}

	static Bone MakeBone(Rider rider, string name, Transform parent, float x, float y, float z)
	{
		Bone bone = Make<Bone>(name, parent, x, y, z);
		bone.gameObject.layer = Const.Rider;
		bone.rider = rider;
		// Bone bodies are kinematic, so no forces move them.
		bone.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// Each bone gets a 0.25 cube box collider.
		bone.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.25f, 0.25f);
		return bone;
	}
	#endregion
}
