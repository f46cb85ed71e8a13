/*
 * Runs one level. Start finds or spawns the rider bike, restores a checkpoint saved in the same
 * scene, and starts the camera follow and the music. Each Update merges keyboard, joystick,
 * accelerometer and touches on the GUI buttons into the bike's throttle and drag and the rider's
 * tilt and jump. The clock runs only from StartDistance until FinishDistance or Fall.
 * FinishDistance passes Points and the bonus counts to App. sharedController points at the enabled
 * instance, and checkpointInfo is static, so it survives scene reloads.
 */
using System;
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour
{
	public static Controller sharedController;
	public GameObject riderBikeSource;
	public Bike bike;
	public Rider rider;
	public PointStart pointStart;
	public PointFinish pointFinish;
	float distance;
	public float distanceTime = 0.0f;
	public int distanceBonus = 0;
	int bonusCount=0;
	public float cameraAgilty=1;
	bool phoneSlided, paused;
	
	
	/// <summary>
	/// Snapshot of the bike body and the run; level stores the scene index so a restore applies
	/// only in that scene.
	/// </summary>
	public class CheckpointInfo
	{
		public int level;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float time;
		public int bonus;
		public string checkpointName;
		public static bool isPause = false;
	}

	public TextMesh timeText;
	
	public static CheckpointInfo checkpointInfo = null;
	public AudioClip music;
	bool started = false;
	public AudioSource tapSource;
	public AudioClip selectClip;
	
	#region Overrides
	protected void Start () {
		// App.isRestart skips one start event and is then cleared, so the next start is logged.
		if (!App.isRestart) {
			print ("######### Start Level"+(App.CurrentLevelIndex+1));
			GoogleAnaylitcs.TrackEvent ("Levels","Start","Level"+App.CurrentLevel.name,null);
		}
		else {
			App.isRestart = false;
		}

		Messenger<Controller>.Invoke("ControllerStart",this);

		// An agility of 0 would freeze the camera's y and z in updateCamera's Lerp, so it is
		// forced to 1.
		if (cameraAgilty == 0) {
			cameraAgilty = 1;
				}

		useGUILayout = false;
		Time.timeScale = 1.0f;
		
		pointStart = (PointStart)FindObjectOfType(typeof(PointStart));
		pointFinish = (PointFinish)FindObjectOfType(typeof(PointFinish));
		
		// The straight-line distance from start to finish is the base value for Points.
		distance = (pointStart.transform.position-pointFinish.transform.position).magnitude;
		
		bike = (Bike)FindObjectOfType(typeof(Bike));
		
		// A bike already in the scene is used as is; otherwise riderBikeSource, or the RiderBike
		// resource, is spawned at the start point and then looked up again.
		if (!bike) {
			GameObject bikeRider = riderBikeSource;
			
			if (!bikeRider) {
				bikeRider = (GameObject)Resources.Load("RiderBike", typeof(GameObject));
			}
			
			Instantiate(bikeRider,pointStart.riderPosition.position,Quaternion.identity);
		}
		
		bike = (Bike)FindObjectOfType(typeof(Bike));
		
		rider = (Rider)FindObjectOfType(typeof(Rider));
		
		
		distanceTime = 0.0f;
		distanceBonus = 0;
		
		Time.timeScale = 1.0f;
		Music.PlayMusic(null);
		
		StartCoroutine(checkpointRestore());
		StartCoroutine(updateCamera());
		
		// The number of bonus objects at level start is reported later as bonusCount.
		bonusCount = FindObjectsOfType(typeof(Bonus)).Length;
		print ("Bonus count="+bonusCount);
		
		GC.Collect();
		Music.PlayMusic(music);
	}
	
	protected void OnEnable() {
		sharedController = this;
	}
	
	protected void OnDisable() {
		sharedController = null;
	}
	
	protected void Update () {
		if (started)
			distanceTime += Time.deltaTime;

		bool dragButton = false, throttleButton = false, jumpButton=false;
		float tilt=0;
		
		if (Input.GetKey(KeyCode.Space)) {
			jumpButton = true;
		}
		
		if(!UserPrefs.Buttons)
		{
			Vector3 acceleration = Input.acceleration;
			// Flipping y in LandscapeRight makes the same physical tilt give the same sign in both
			// landscape orientations.
			if (Screen.orientation == ScreenOrientation.LandscapeRight) {
				acceleration.y = -acceleration.y;
			}
			
			// Gain 5, clamped to -1..1: acceleration.y of 0.1 gives tilt -0.5, and 0.3 saturates
			// at -1.
			tilt = Mathf.Min(1.0f, Mathf.Max(-1.0f, -acceleration.y*5.0f));
		}
		else
		{	
			if (Input.GetKey(KeyCode.LeftArrow)) {
				tilt=-1.0f;
			}
			else if (Input.GetKey(KeyCode.RightArrow)) {
				tilt=1.0f;
			}
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			jumpButton = true;
		}
		
		if (Input.GetKey(KeyCode.Space)) {
			throttleButton = true;
		}
		
		if (Input.GetKey("joystick button 0")) {
			dragButton = true;
		}
		
		if (Input.GetKey("joystick button 3")) {
			throttleButton = true;
		}
		
		
		ControllerUI ui = Gui.instance.guiGame.ui;
		// A touch on a GUI button sets that input or overrides tilt; touches that hit nothing
		// within 20 units change nothing.
		foreach (Touch touch in Input.touches) {
			Ray ray = Gui.instance.guiCamera.ScreenPointToRay(touch.position);
			ray.origin -= ray.direction.normalized*5;
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20.0f)) {
				if (hit.collider==ui.throttleButton) {
					throttleButton = true;
				}
				else if (hit.collider==ui.dragButton) {
					dragButton = true;
				}
				else if (hit.collider==ui.jumpButton) {
					jumpButton = true;
				}
				else if (hit.collider==ui.tiltLeftButton) {
					tilt=-1.0f;
				}
				else if (hit.collider==ui.tiltRightButton) {
					tilt=1.0f;
				}
			}
		}
		
		// Inputs are reset every frame, so the bike throttles or drags only while a button is
		// held.
		bike.drag = false;
		bike.throttle = 0.0f;
		
	
		if (jumpButton) {
			rider.Jump();
		}
		
		// Drag with throttle sets throttle to 2.0, which in Bike only raises the exhaust, because
		// drag takes the braking branch there; throttle alone gives 1.0.
		if (dragButton) {
			bike.drag = true;
			if (throttleButton) {
				bike.throttle = 2.0f;
			}
		}
		else if (throttleButton) {
			bike.throttle = 1.0f;
		}
		rider.tilt = tilt;
		// Forces a full collection every 30th frame.
		if (Time.frameCount % 30 == 0)
		{
			GC.Collect();
		}

	
	}
	
	public void StartDistance()
	{
		print ("Start distance");
		started = true;
	}
	
	public void MakeScreenshort()
	{

	}
	
	public void FinishDistance() {
		Destroy(rider);

				bike.throttle = 0.0f;
	

	
		started = false;
		// Reports this run's Points, elapsed time, total bonuses and collected bonuses.
		App.SharedApp.FinishCurrentLevel (Points, distanceTime, bonusCount, distanceBonus);

			
		Messenger<Bike>.Invoke("Finished",bike);

			Destroy(gameObject);



	}
	
	/// <summary>
	/// Under 10 s only bonuses count. Otherwise the score is floor(distance - time), at least 0,
	/// plus 25 per bonus; for example, distance 120, time 40.7 and 3 bonuses give 79 + 75 = 154.
	/// </summary>
	public int Points {
		get {
			if (distanceTime > 10.0f)
			{
				return Mathf.Max(0,Mathf.FloorToInt(distance - distanceTime)) + distanceBonus*25;
			}
			else
			{
				return distanceBonus*25;
			}
		}
	}
	
	public void Flip(int loops) {
		if (started) {
			// Each loop takes 2 s off the clock while timing, which raises Points.
			distanceTime -= loops*2;
		}
	}
	
	public void OnBonus() {
		distanceBonus += 1;

	}
	
	/// <summary>
	/// Stops the clock and broadcasts Fail with the rider's root transform.
	/// </summary>
	public void Fall() {
		started = false;
		Messenger<Transform>.Invoke("Fail",rider.root.transform);
	}
	
	public void Exit() {
		

		// Time.timeScale persists across scene loads, so it is restored to 1 before leaving.
		Time.timeScale = 1.0f;
		if(UserPrefs.Effects)
		AudioListener.volume = 1.0f;
		App.LoadMainMenu();

	}

	public void Restart() {
		
	
		// Time.timeScale persists across scene loads, so it is restored to 1 before the reload.
		Time.timeScale = 1.0f;
		App.ReloadLevel();
		if(UserPrefs.Effects)
		AudioListener.volume = 1.0f;
	}
	
	public void Stop() {
		if (rider) rider.Fall();
	}
	#endregion;
	#region Camera
	void installCamera() {
		// The offset points along +X and slightly up and is normalized so distance can scale it;
		// the 15° yaw turns the view off the bike.
		Vector3 cameraOffset = new Vector3(5.0f, 1.0f, 0);
		cameraOffset.Normalize();
		Quaternion cameraQuatRotation = Quaternion.AngleAxis(15, Vector3.up);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
		Transform target = bike.transform;
		if (cameraTransform && target && bike) {
			Vector3 lookPoint = target.position;
			Vector3 newPos = target.position + cameraOffset*3.0f;
			cameraTransform.position = newPos;
			Quaternion newRot = Quaternion.LookRotation(lookPoint-cameraTransform.position)*cameraQuatRotation;
			cameraTransform.rotation = newRot;
		}
	}
	
	/// <summary>
	/// Follows the bike every physics step until the camera, the bike or its transform is gone.
	/// </summary>
	IEnumerator updateCamera() {
		installCamera();
		
		Vector3 cameraOffset = new Vector3(5.0f, 1.0f, 0);
		cameraOffset.Normalize();
		Quaternion cameraQuatRotation = Quaternion.AngleAxis(15, Vector3.up);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
		Rigidbody bikeBody = bike.rigidbody;
		Transform target = bike.transform;
		
		float distance = 4.5f, distanceSpeed = 0.0f;
		while (cameraTransform && target && bike) {
			Vector3 lookPoint = target.position;
			
			// Speed 10 maps to 1 and Lerp clamps its factor, so the target distance grows from 4.5
			// at rest to 7 at speed 10 and above.
			float normalizedSpeed = Mathf.Min(bikeBody.velocity.magnitude * 0.1f, 2.0f);
			
			float targetDistance = Mathf.Lerp(4.5f, 7f, normalizedSpeed);
			
			distance = Mathf.SmoothDamp(distance, targetDistance, ref distanceSpeed, 1.0f);
			
			Vector3 newPos = target.position + cameraOffset*distance;
			// Z and y chase the new position at different rates (12 and 5, times agility and the
			// fixed step), while x comes straight from the offset.
			newPos.z = Mathf.Lerp(cameraTransform.position.z, newPos.z, Time.fixedDeltaTime*cameraAgilty*12);
			newPos.y = Mathf.Lerp(cameraTransform.position.y, newPos.y, Time.fixedDeltaTime*cameraAgilty*5);
			
			cameraTransform.position = newPos;
			
			Quaternion newRot = Quaternion.LookRotation(lookPoint-cameraTransform.position)*cameraQuatRotation;
			cameraTransform.rotation = newRot;
			yield return new WaitForFixedUpdate();
		}
	}
	#endregion
	#region Checkpoint
	IEnumerator checkpointRestore()
	{
		// Restores only when the saved scene index matches the loaded scene, so reloading that
		// level resumes from the last save.
		if (checkpointInfo != null && Application.loadedLevel == checkpointInfo.level)
		{
			print ("Restore checkpoint");
			Rigidbody body = bike.rigidbody;
			body.transform.position = checkpointInfo.position;
			body.transform.rotation = checkpointInfo.rotation;
			body.velocity = checkpointInfo.velocity;
			body.angularVelocity = checkpointInfo.angularVelocity;
			distanceTime = checkpointInfo.time;
			distanceBonus = checkpointInfo.bonus;
			
			foreach (Rigidbody rb in bike.GetComponentsInChildren<Rigidbody>()) {
				rb.velocity = checkpointInfo.velocity;
			}
			
			started = true;
			// Time is frozen and then eased back: each frame timeScale moves toward 1.1 by the
			// real seconds elapsed, the loop ends once it passes 1, and then it snaps to exactly
			// 1.
			Time.timeScale = 0.0f;
			float prevTime = Time.realtimeSinceStartup;
			while (Time.timeScale<1.0f) {
				Time.timeScale = Mathf.Lerp(Time.timeScale, 1.1f, Time.realtimeSinceStartup-prevTime);
				prevTime = Time.realtimeSinceStartup;
				yield return new WaitForEndOfFrame();
			}
			
			Time.timeScale = 1.0f;
		}
	}
	
	public void CheckpointSave(Checkpoint checkpoint) {
		Rigidbody body = bike.rigidbody;
		// Each save replaces the previous snapshot.
		checkpointInfo = new CheckpointInfo();
		checkpointInfo.level = Application.loadedLevel;
		checkpointInfo.position = body.transform.position;
		checkpointInfo.rotation = body.transform.rotation;
		checkpointInfo.velocity = body.velocity;
		checkpointInfo.angularVelocity = body.angularVelocity;
		checkpointInfo.time=distanceTime;
		checkpointInfo.bonus=distanceBonus;
		checkpointInfo.checkpointName=checkpoint.gameObject.name;
		print("Save checkpoint");
	}
	#endregion
}
