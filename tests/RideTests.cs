// Riding, bonuses and flips, falling, finishing, the level props and the message dialogs.
using UnityEngine;
using Xunit;

public class RideTests : GameTest
{
	/// <summary>
	/// Input name of the throttle; holding it drives the bike in the tests below.
	/// </summary>
	const string Throttle = "joystick button 3";

	static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	/// <summary>
	/// Returns the first collider on the land layer, or null when there is none.
	/// </summary>
	static Collider Land()
	{
		foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			if (c.gameObject.layer == Const.Land)
				return c;
		return null;
	}

	static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.001f, expected + 0.001f);
	}

	/// <summary>
	/// Maps a world point to pixels for an orthographic camera: the local x over the half-width
	/// (size × aspect) gives -1 to 1, which is shifted into 0 to 1 and scaled, so the camera's
	/// centre maps to half the screen width and height.
	/// </summary>
	static Vector2 ScreenPoint(Camera camera, Vector3 world)
	{
		Vector3 p = camera.transform.InverseTransformPoint(world);
		return new Vector2((p.x / (camera.orthographicSize * camera.aspect) + 1) / 2 * Screen.width, (p.y / camera.orthographicSize + 1) / 2 * Screen.height);
	}

	/// <summary>
	/// Builds a hit against the land in which the given collider is the contact's own collider and
	/// the impact force equals the relative velocity.
	/// </summary>
	static Collision Contact(Collider collider, Vector3 velocity, Vector3 point)
	{
		return new Collision { collider = Land(), relativeVelocity = velocity, impactForceSum = velocity,
			contacts = new[] { new ContactPoint { point = point, normal = Vector3.up, thisCollider = collider } } };
	}

	/// <summary>
	/// A null argument sends the message with no argument at all, and a missing handler is not an
	/// error.
	/// </summary>
	static void Send(Component to, string message, object arg = null)
	{
		if (arg == null)
			to.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The emitter gets an animator and is registered as an asset, so the code under test can clone
	/// it.
	/// </summary>
	static ParticleEmitter EmitterAsset(string name)
	{
		ParticleEmitter emitter = Scenes.Make<ParticleEmitter>(name, null);
		emitter.gameObject.AddComponent<ParticleAnimator>();
		return Scenes.Asset(emitter);
	}

	/// <summary>
	/// Runs one frame with an ended touch, then clears the touches and waits 0.25 seconds so that
	/// successive calls count as separate taps.
	/// </summary>
	static void Tapped(Vector2 at)
	{
		PlayerLoop.Touches = new[] { new Touch { position = at, phase = TouchPhase.Ended } };
		PlayerLoop.Frame();
		PlayerLoop.Touches = new Touch[0];
		PlayerLoop.Seconds(0.25f);
	}

	[Fact]
	public void RiderStartsAtStartLineClockRunsFromItAndKeysAndTouchesDriveTheBike()
	{
		StartLevel(0);
		Controller c = Controller.sharedController;
		Assert.True((c.bike.transform.position - c.pointStart.riderPosition.position).magnitude < 0.01f);
		// With no input for 20 frames the clock stays at 0.
		Ride.Frames(20);
		Assert.Equal(0f, c.distanceTime);
		PlayerLoop.KeyDown(KeyCode.Space);
		Ride.Frame();
		Assert.Equal(1f, c.bike.throttle);
		Ride.Frames(5);
		Assert.True(c.bike.rigidbody.velocity.y > 0 || c.bike.transform.position.y > c.pointStart.riderPosition.position.y);
		PlayerLoop.KeyUp(KeyCode.Space);
		// Joystick button 0 sets the drag flag on the bike, and the left arrow tilts the rider to
		// -1.
		PlayerLoop.KeyDown("joystick button 0");
		PlayerLoop.KeyDown(KeyCode.LeftArrow);
		Ride.Frame();
		Assert.True(c.bike.drag);
		Assert.Equal(-1f, c.rider.tilt);
		PlayerLoop.KeyUp("joystick button 0");
		PlayerLoop.KeyUp(KeyCode.LeftArrow);
		Ride.Run(() => c.bike.rigidbody.velocity.z == 0f && c.bike.transform.position.y <= c.pointStart.riderPosition.position.y, 200);

		Collider button = Gui.instance.guiGame.ui.throttleButton;
		PlayerLoop.Touches = new[] { new Touch { position = ScreenPoint(Gui.instance.guiCamera, button.transform.position), phase = TouchPhase.Stationary } };
		int frames = 0;
		// The clock trails the frame count by more than a second, so it starts only after the bike
		// has moved out from the start line rather than when the touch began.
		Assert.True(Ride.Run(() => { frames++; return c.distanceTime > 1f; }, 500));
		Assert.Equal(1f, c.bike.throttle);
		Assert.True(c.bike.transform.position.z > 0f && c.distanceTime < frames * PlayerLoop.Step - 1f);
		PlayerLoop.Touches = new Touch[0];
		Ride.Frames(30);
		// The time label reads as seconds followed by " s" and may lag the clock by up to 0.3
		// seconds; the dashboard time may lag by up to 0.15.
		Assert.EndsWith(" s", Gui.instance.guiGame.timeText.text);
		Assert.InRange(float.Parse(Gui.instance.guiGame.timeText.text.Split(' ')[0]), c.distanceTime - 0.3f, c.distanceTime);
		Dashboard dashboard = Find<Dashboard>();
		Assert.Equal(c.Points.ToString(), dashboard.pointsValueText.text);
		Assert.InRange(float.Parse(dashboard.timeValueText.text), c.distanceTime - 0.15f, c.distanceTime);
	}

	[Fact]
	public void EngineShiftsGearsAndWheelContactsThrowDirtLayTracksAndPlayHits()
	{
		StartLevel(0);
		Bike bike = Controller.sharedController.bike;
		AudioSource engine = System.Array.Find(bike.GetComponents<AudioSource>(), s => s.clip && s.clip.name.StartsWith("gear"));
		// Holding the throttle shifts the engine clip from gear1 to gear2 within 25 frames, and to
		// gear3 within another 90.
		Assert.Equal("gear1", engine.clip.name);
		PlayerLoop.KeyDown(Throttle);
		Ride.Frames(25);
		Assert.Equal("gear2", engine.clip.name);
		Ride.Frames(90);
		Assert.Equal("gear3", engine.clip.name);
		PlayerLoop.KeyUp(Throttle);
		Assert.Contains(Object.FindObjectsOfType(typeof(MeshFilter)), m => m.name == "Track" && ((MeshFilter)m).mesh.vertices.Length > 4);

		Rigidbody wheel = bike.rearWheel;
		Wheel w = wheel.GetComponent<Wheel>();
		Vector3 point = new Vector3(0, 0, 70);
		// A hit with a downward part turns the dirt on, and its local x speed equals the hit
		// speed, √26 ≈ 5.10.
		Send(wheel, "OnCollisionEnter", Contact(wheel.collider, new Vector3(0, -1, 5), point));
		Assert.True(w.dirt.emit);
		Near(new Vector3(0, -1, 5).magnitude, w.dirt.localVelocity.x);
		Assert.Contains(SoundQueue.Instance.sources, s => s.clip.name.StartsWith("RearWheel hit"));
		PlayerLoop.Frame();
		// On the next frame a new four-vertex track piece appears at the contact's z of 70,
		// slightly above the ground.
		Assert.Contains(Object.FindObjectsOfType(typeof(MeshFilter)), m => m.name == "Track"
			&& ((MeshFilter)m).mesh.vertices.Length == 4 && (((MeshFilter)m).mesh.vertices[1] - new Vector3(0.1f, 0.02f, 70)).magnitude < 0.01f);
		// A hit with no downward part turns the dirt off.
		Send(wheel, "OnCollisionEnter", Contact(wheel.collider, new Vector3(0, 0, 1), point));
		Assert.False(w.dirt.emit);

		Send(bike, "OnCollisionEnter", Contact(bike.collider, new Vector3(0, -5, 0), point));
		Assert.Contains(SoundQueue.Instance.sources, s => s.clip.name.StartsWith("bike hit"));
	}

	[Fact]
	public void BonusAddsPointsAndRestartFromFailRestoresTheCheckpoint()
	{
		StartLevel(0);
		Controller c = Controller.sharedController;
		Transform bonus = Find<Bonus>().transform;
		Vector3 at = bonus.position;
		Ride.Frame();
		// The bonus moves every frame, so its position differs after one frame.
		Assert.NotEqual(at, bonus.position);
		PlayerLoop.KeyDown(Throttle);
		Assert.True(Ride.Run(() => Controller.checkpointInfo != null, 1000));
		PlayerLoop.KeyUp(Throttle);
		Assert.Null(Find<Bonus>());
		// The single bonus taken on the way gives 25 points, and the checkpoint saves the clock
		// within one frame of the current time.
		Assert.Equal(1, c.distanceBonus);
		Assert.Equal(25, c.Points);
		Controller.CheckpointInfo saved = Controller.checkpointInfo;
		Assert.InRange(saved.time, c.distanceTime - 0.021f, c.distanceTime);
		Assert.Equal(1, saved.bonus);
		Assert.Equal("Checkpoint", saved.checkpointName);

		c.rider.Fall();
		Ride.Frame();
		Assert.Equal("Fail", Ride.Panel());
		Ride.Tap("Restart");
		// Restarting after a fall reloads the level with the saved time, the bonus and a position
		// no earlier than the checkpoint.
		Assert.True(Ride.Run(() => Controller.sharedController && Controller.sharedController != c && Ride.Panel() == "Game", 100));
		Ride.Frames(3);
		c = Controller.sharedController;
		Assert.InRange(c.distanceTime, saved.time, saved.time + 0.1f);
		Assert.Equal(1, c.distanceBonus);
		Assert.True(c.bike.transform.position.z > saved.position.z - 0.01f);
	}

	[Fact]
	public void FullTurnInTheAirTakesTwoSecondsAndShowsFlip()
	{
		StartLevel(0);
		Controller c = Controller.sharedController;
		PlayerLoop.KeyDown(Throttle);
		Ride.Run(() => c.distanceTime > 0.5f, 500);
		PlayerLoop.KeyUp(Throttle);
		// Two jumps turned by hand in the air (25 frames), then 30 frames to land (Ride sets the bike upright).
		foreach (int turns in new[] { 1, 2 }) {
			// 390 degrees is one turn plus 30, and 745 degrees is two turns plus 25.
			float before = c.distanceTime, angle = turns == 1 ? 390f : 745f;
			c.bike.rigidbody.velocity += Vector3.up * 5f;
			for (int i = 1; i <= 25; i++) {
				c.bike.transform.rotation = Quaternion.AngleAxis(angle / 25 * i, Vector3.right);
				Ride.Frame();
			}
			Ride.Frames(30);
			// The 55 frames of turning and landing add 55 × Step to the clock, minus 2 seconds per
			// turn; for one turn that is before + 55 × Step - 2.
			Near(before + 55 * PlayerLoop.Step - 2f * turns, c.distanceTime);
			Assert.Contains(Gui.instance.GetComponentsInChildren<SpriteText>(), t => t.Text == "Flip x" + turns);
		}
	}

	[Fact]
	public void BoneHittingLandFailsAndFailScreenOffersStartOverFreeGamesAndExitWithAd()
	{
		StartLevel(0);
		Controller c = Controller.sharedController;
		// Passing the checkpoint first is what puts the Restart button on the fail screen.
		Send(Find<Checkpoint>(), "OnTriggerEnter", c.bike.collider);
		Send(c.rider.root, "OnCollisionEnter", new Collision { collider = Land() });
		Ride.Frame();
		Assert.Equal("Fail", Ride.Panel());
		Assert.Same(c.rider.root, Gui.instance.fail.target);
		Assert.NotNull(Ride.Button("Restart"));
		Ride.Tap("FreeGames");
		Assert.True(Logged("MobilecoreAndroid.RunOneOffer()"));
		// StartOver clears the checkpoint and reloads with the clock at 0, so the second fall
		// offers no Restart.
		Ride.Tap("StartOver");
		Assert.Null(Controller.checkpointInfo);
		Assert.True(Ride.Run(() => Controller.sharedController && Controller.sharedController != c && Ride.Panel() == "Game", 100));
		c = Controller.sharedController;
		Ride.Frames(3);
		Assert.Equal(0f, c.distanceTime);

		Send(c.rider.root, "OnCollisionEnter", new Collision { collider = Land() });
		Ride.Frame();
		Assert.Equal("Fail", Ride.Panel());
		Assert.Null(Ride.Button("Restart"));
		// No interstitial is shown when the fail screen opens; it comes only with Exit.
		Assert.False(Logged("ShowInterstitial"));
		Ride.Tap("Exit");
		Assert.True(Logged("AppLovin.ShowInterstitial()"));
		Assert.Equal(ProductInfo.Instance.mainScene, Application.loadedLevelName);
	}

	[Fact]
	public void FinishLineStoresTheResultAdvancesAndNextLoadsTheNextLevel()
	{
		StartLevel(3);
		App.CurrentPackage.PassedLevel = 1;
		PlayerLoop.KeyDown(Throttle);
		Assert.True(Ride.Run(() => Ride.Panel() == "Finish", 1500));
		PlayerLoop.KeyUp(Throttle);
		LevelInfo level = App.CurrentPackage.levels[3];
		Assert.True(level.Passed);
		Assert.InRange(level.Time, 10f, 20f);
		// The points are floor(100 - time) plus 25 for the one bonus; for example, a time of 14.3
		// gives 85 + 25 = 110.
		Assert.Equal(Mathf.FloorToInt(100 - level.Time) + 25, level.Points);
		Assert.Equal(1, level.TakedBonusCount);
		Assert.Equal(1, level.BonusCount);
		// Finishing level index 3 raises the passed level from 1 to 3.
		Assert.Equal(3, App.CurrentPackage.PassedLevel);
		Assert.True(Logged("PlayGameServices.submitScore(YOUR_LEADERBOARD_ID, " + App.CalculateScores() + ")"));
		Assert.False(Logged("ShowInterstitial"));
		Assert.NotNull(Ride.Button("Restart"));
		Ride.Tap("Next");
		Assert.True(Ride.Run(() => Ride.Panel() == "Game" && Controller.sharedController, 100));
		Assert.Equal(App.CurrentPackage.levels[4].name, Application.loadedLevelName);
	}

	[Fact]
	public void DestroyableBreaksOnHardHitOrItsTrigger()
	{
		Destroyable crate = Scenes.Make<Destroyable>("Crate", null);
		crate.gameObject.AddComponent<BoxCollider>();
		Mesh mesh = new Mesh();
		Scenes.Make<MeshFilter>("Part", crate.transform).sharedMesh = mesh;
		ParticleEmitter debris = EmitterAsset("Debris");
		debris.gameObject.AddComponent<MeshFilter>();
		crate.emitters = new[] { debris, EmitterAsset("Dust") };
		crate.dieClips = new[] { new AudioClip("crash") };
		crate.timer = 0.5f;
		Destroyable box = Scenes.Make<Destroyable>("Box", null, 5);
		box.emitters = new ParticleEmitter[0];
		DestroyableTrigger trigger = Scenes.Make<DestroyableTrigger>("Trigger", null, 5);
		trigger.target = box;
		trigger.gameObject.AddComponent<BoxCollider>();
		foreach (Component o in new Component[] { crate, box, trigger })
			o.gameObject.SetActiveRecursively(true);
		PlayerLoop.Frame();

		// The first hit (3, 0.9, 0) has the larger magnitude, about 3.13 against 1.5, yet only the
		// second breaks the crate; along the up normal the two hits are 0.9 and 1.5.
		Send(crate, "OnCollisionEnter", new Collision { gameObject = box.gameObject, impactForceSum = new Vector3(3, 0.9f, 0), contacts = new[] { new ContactPoint { normal = Vector3.up } } });
		PlayerLoop.Seconds(1f);
		Assert.True(crate);
		Send(crate, "OnCollisionEnter", new Collision { gameObject = box.gameObject, impactForceSum = new Vector3(0, 1.5f, 0), contacts = new[] { new ContactPoint { normal = Vector3.up } } });
		// Once the second hit starts it, the 0.5-second timer leaves the crate whole at 0.4
		// seconds and destroyed by 0.6.
		PlayerLoop.Seconds(0.4f);
		Assert.True(crate);
		PlayerLoop.Seconds(0.2f);
		Assert.False(crate);
		// The debris clone carries the crate's part mesh, the dust clone is emitting, and the
		// crate's die clip is playing.
		Assert.Contains(Object.FindObjectsOfType(typeof(MeshFilter)), m => m.name == "Debris(Clone)" && ((MeshFilter)m).sharedMesh == mesh);
		Assert.Contains(Object.FindObjectsOfType(typeof(ParticleEmitter)), e => e.name == "Dust(Clone)" && ((ParticleEmitter)e).emit);
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)), s => ((AudioSource)s).clip == crate.dieClips[0]);

		// The trigger's own collider entering is enough to destroy its target box and the trigger
		// itself within one frame.
		Send(trigger, "OnTriggerEnter", trigger.collider);
		PlayerLoop.Frame();
		Assert.False(box);
		Assert.False(trigger);
	}

	[Fact]
	public void ExplosionsChainPushBodiesAndMakeTheRiderFall()
	{
		StartLevel(0);
		ParticleEmitter blast = EmitterAsset("Blast");
		// The crate sits between the two barrels, and the activator, far off at z = 20, sets off
		// the first barrel.
		Explosive first = Scenes.Make<Explosive>("Barrel", null, 0, 0.5f, -6);
		Explosive second = Scenes.Make<Explosive>("Barrel2", null, 0, 0.5f, -10);
		Rigidbody crate = Scenes.Make<Rigidbody>("Crate", null, 0, 0.5f, -8);
		ExplosiveActivator activator = Scenes.Make<ExplosiveActivator>("Activator", null, 0, 0, 20);
		activator.target = first;
		activator.sleepTimer = 1f;
		foreach (Component o in new Component[] { first, second, crate, activator }) {
			o.gameObject.AddComponent<BoxCollider>();
			if (o is Explosive e)
				e.emitterSource = blast;
			o.gameObject.SetActiveRecursively(true);
		}
		PlayerLoop.Frame();
		Send(activator, "OnTriggerEnter", Controller.sharedController.bike.collider);
		// The first barrel and the activator outlast 0.9 seconds of the 1-second sleep timer and
		// are gone by 1.05 seconds.
		PlayerLoop.Seconds(0.9f);
		Assert.True(first && activator);
		PlayerLoop.Seconds(0.15f);
		Assert.False(first);
		Assert.False(activator);
		// The second barrel survives the first blast and is gone a second later, the crate is
		// pushed away, and the blast makes the rider fall.
		Assert.True(second);
		Assert.True(crate.velocity.z < 0f);
		Assert.Equal("Fail", Ride.Panel());
		PlayerLoop.Seconds(1f);
		Assert.False(second);
	}

	[Fact]
	public void CatapultSpinsAfterItsTimerJointGetsItsLimitsInertiaIsSetAndTouchesTurn()
	{
		Rigidbody catapult = Scenes.Make<Rigidbody>("Catapult", null);
		CatapultAngular angular = catapult.gameObject.AddComponent<CatapultAngular>();
		angular.timer = 0.5f;
		angular.moment = new Vector3(2, 0, 0);
		Transform target = Scenes.Make("Target", null, 1, 2, 3).transform;
		HingeJointCreator hinge = Scenes.Make<HingeJointCreator>("Hinge", null);
		GameObject hinged = hinge.gameObject;
		hinge.targetTransform = target;
		hinge.connectedBody = catapult;
		Rigidbody heavy = Scenes.Make<Rigidbody>("Heavy", null);
		heavy.gameObject.AddComponent<InertiaTensor>().inertiaTensor = new Vector3(2, 3, 4);
		Rigidbody spinner = Scenes.Make<Rigidbody>("Spinner", null);
		spinner.gameObject.AddComponent<InputRotation>();
		foreach (Component o in new Component[] { catapult, target, hinge, heavy, spinner })
			o.gameObject.SetActiveRecursively(true);
		PlayerLoop.Frame();
		// Each helper acts in the first frame: the inertia tensor is set, the hinge creator moves
		// to its target, adds a joint with ±20 twist and 45 swing limits, and then removes itself.
		Assert.Equal(new Vector3(2, 3, 4), heavy.inertiaTensor);
		CharacterJoint joint = hinged.GetComponent<CharacterJoint>();
		Assert.Same(catapult, joint.connectedBody);
		Assert.Equal(new Vector3(1, 2, 3), hinged.transform.position);
		Assert.Equal(-20f, joint.lowTwistLimit.limit);
		Assert.Equal(20f, joint.highTwistLimit.limit);
		Assert.Equal(45f, joint.swing2Limit.limit);
		Assert.False(hinge);
		// The spinner gets a negative y spin on its own, and a 40-pixel horizontal touch move adds
		// 2 × Step to it.
		float y = spinner.angularVelocity.y;
		Assert.True(y < 0f);
		PlayerLoop.Touches = new[] { new Touch { deltaPosition = new Vector2(40, 0), phase = TouchPhase.Moved } };
		PlayerLoop.Frame();
		PlayerLoop.Touches = new Touch[0];
		Near(y + 2f * PlayerLoop.Step, spinner.angularVelocity.y);

		// The collision starts the catapult's 0.5-second timer: there is no spin at 0.45 seconds,
		// and by 0.65 the spin is positive and growing each frame.
		Send(catapult, "OnCollisionEnter", new Collision());
		PlayerLoop.Seconds(0.45f);
		Assert.Equal(0f, catapult.angularVelocity.x);
		PlayerLoop.Seconds(0.2f);
		float spin = catapult.angularVelocity.x;
		PlayerLoop.Frame();
		Assert.True(catapult.angularVelocity.x > spin && spin > 0f);
	}

	[Fact]
	public void SkyTextRiderAndGirlAnimateAndFiveTapsOnTheCheaterUnlockLevels()
	{
		// Current package 0 gives the unlocker a package whose levels it can open.
		App.CurrentPackageIndex = 0;
		Camera camera = Scenes.Make<Camera>("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.orthographic = true;
		Sky sky = Scenes.Make<Sky>("Sky", null);
		GuiFadeText text = Scenes.Make<GuiFadeText>("Text", null);
		text.gameObject.AddComponent<MeshRenderer>().material = new Material();
		Animation rider = Scenes.Make<Animation>("Rider", null, 0, 0, 50);
		rider.AddClip(new AnimationClip(0.5f), "wave");
		rider.AddClip(new AnimationClip(0.5f), "nod");
		rider.gameObject.AddComponent<AnimatedRider>();
		Girl girl = Scenes.Make<Girl>("Girl", null);
		girl.danceClip = "dance";
		girl.gameObject.AddComponent<Animation>();
		foreach (string clip in new[] { "stand", "start", "glade", "dance" })
			girl.animation.AddClip(new AnimationClip(1f), clip);
		girl.gameObject.AddComponent<BoxCollider>();
		girl.gameObject.AddComponent<Cheater>();
		girl.gameObject.AddComponent<MeshRenderer>();
		Cheater unlock = Scenes.Make<Cheater>("Unlock", null);
		unlock.gameObject.AddComponent<BoxCollider>();
		unlock.gameObject.AddComponent<MeshRenderer>();
		unlock.gameObject.AddComponent<Unlocker>();
		AnimationTrigger wave = Scenes.Make<AnimationTrigger>("Wave", null);
		wave.girl = girl;
		foreach (Component o in new Component[] { camera, sky, text, rider, girl, unlock, wave })
			o.gameObject.SetActiveRecursively(true);
		PlayerLoop.Frame();
		// The sky is placed on the camera's position.
		Assert.Equal(camera.transform.position, sky.transform.position);
		Assert.True(Logged("start animation ") && rider.isPlaying);

		// The wave trigger starts the girl's start clip and then removes its own component.
		Send(wave, "OnTriggerEnter", girl.collider);
		PlayerLoop.Frame();
		Assert.True(girl.animation["start"].enabled);
		Assert.Null(wave.GetComponent<AnimationTrigger>());
		// The camera is moved up so that the sky must follow it and the world origin falls below
		// the screen centre.
		camera.transform.position = new Vector3(0, 1, -10);
		Vector2 at = ScreenPoint(camera, Vector3.zero);
		// Four taps change nothing; the fifth starts the dance, removes the unlocker and marks
		// every level of the package as passed.
		for (int i = 0; i < 4; i++)
			Tapped(at);
		Assert.True(unlock);
		Assert.False(girl.animation["dance"].enabled);
		Tapped(at);
		Assert.True(girl.animation["dance"].enabled);
		Assert.False(unlock);
		Assert.Equal(App.CurrentPackage.levels.Length - 1, App.CurrentPackage.PassedLevel);
		Assert.Equal(camera.transform.position, sky.transform.position);
		Assert.True(rider.isPlaying);

		// The fading text has faded in and risen above 0.5.
		Assert.True(text.renderer.material.color.a > 0.9f && text.transform.position.y > 0.5f);
		// A rider with one looping clip plays it again after each wait (run under a time bound: it must not hang).
		Animation lone = Scenes.Make<Animation>("Lone rider", null, 0, 0, 50);
		lone.AddClip(new AnimationClip(0.5f) { wrapMode = WrapMode.Loop }, "ride");
		lone.gameObject.AddComponent<AnimatedRider>();
		lone.gameObject.SetActiveRecursively(true);
		// The three simulated seconds run on another thread under a 20-second bound, so a looping
		// rider that never yields fails the test instead of stalling the run.
		Assert.True(System.Threading.Tasks.Task.Run(() => PlayerLoop.Seconds(3f)).Wait(20000));
		Assert.True(PlayerLoop.Log.FindAll(line => line.Contains("start animation ride")).Count > 2);
		Assert.False(text);
	}

	[Fact]
	public void MessageBoxYesNoImageQuestionAndCallForActionBringInTheirPanels()
	{
		StartToMenu();
		string menu = Ride.Panel();
		bool pressed = false, answer = false;
		// A message box pauses the game by setting the time scale to 0, then restores it to 1 and
		// returns to the previous panel once its button is pressed.
		MessageBox.Find().Show("Saved", "OK", () => pressed = true);
		Assert.Equal("MessageBox", Ride.Panel());
		Assert.Equal(0f, Time.timeScale);
		Ride.Tap("OK");
		Assert.True(pressed);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(menu, Ride.Panel());

		YesNoPanel.Find().Quest("Sure?", a => answer = a);
		Assert.Equal("YesNo", Ride.Panel());
		Ride.Tap("Yes");
		Assert.True(answer);
		Assert.Equal(menu, Ride.Panel());

		Texture2D picture = new Texture2D(4, 4);
		ImageQuestion question = ImageQuestion.Find();
		// The question shows the given picture as its image's texture and reports No as false.
		question.Quest("Look", picture, a => answer = a);
		Assert.Equal("ImageQuestion", Ride.Panel());
		Assert.Equal(0f, Time.timeScale);
		Assert.Same(picture, question.image.material.mainTexture);
		Ride.Tap("No");
		Assert.False(answer);
		Assert.Equal(1f, Time.timeScale);

		CallForAction call = Scenes.Make<CallForAction>("Call", null);
		// The new call-for-action borrows the panel of the menu's existing one, searched with
		// inactive objects included, and needs a few frames to bring it in.
		call.panel = UIPanelManager.instance.GetComponentsInChildren<CallForAction>(true)[0].panel;
		call.gameObject.SetActiveRecursively(true);
		Ride.Frames(8);
		Assert.Equal("CallForAction", Ride.Panel());
	}

	[Fact]
	public void XPPanelMovesFocusWithArrowsAndReturnPressesOnKeyboardPhonesOnly()
	{
		StartToMenu();
		// On the default device the levels page carries no XPPanel.
		Assert.Null(Find<XPPanel>());
		// A keyboard phone from here: the Levels page keeps its XPPanel, focused on level 1 once the buttons are laid.
		SystemInfo.deviceModel = "SonyEricsson R800i";
		Ride.Tap("Play");
		// One second lets the level buttons be laid out before the focus is checked on level 0,
		// marked red.
		PlayerLoop.Seconds(1);
		XPPanel xp = Find<XPPanel>();
		Assert.Equal(0, xp.current.GetComponent<LevelButton>().levelIndex);
		Assert.Equal(Color.red, xp.current.color);
		PlayerLoop.KeyDown(KeyCode.RightArrow);
		Ride.Frame();
		PlayerLoop.KeyUp(KeyCode.RightArrow);
		Assert.Equal(1, xp.current.GetComponent<LevelButton>().levelIndex);
		// Return presses the focused level 1, which loads the scene named Level2.
		PlayerLoop.KeyDown(KeyCode.Return);
		Ride.Frames(2);
		PlayerLoop.KeyUp(KeyCode.Return);
		Assert.True(Ride.Run(() => Application.loadedLevelName == "Level2", 10));
	}
}
