/*
 * Turns the throttle and drag values that Controller writes each frame into rear-wheel torque and
 * wheel angular drag in FixedUpdate. Update ties the exhaust to throttle and zeroes throttle after
 * a fall. Fall switches the whole rig to free physics once, enables Hit and tells the shared
 * Controller.
 */
using UnityEngine;

[RequireComponent(typeof(Hit))]
public class Bike : MonoBehaviour
{
	public float tilt=0.0f,throttle=0.0f;
	public bool  drag=false;
	public Rider rider;
	
	public ParticleEmitter exhaust;
	public Rigidbody frontWheel, rearWheel, rearFork;
	
	public AudioClip throttleClip;
	AudioSource throttleSource;
	float throttleRandom=1.0f;
	
	bool falled=false;
	float realThrottle=0.0f,dragTime=0.0f;
	Rigidbody _rigidbody;
	
	#region Overrides
	protected void Start() {
		
		
		useGUILayout = false;
		
		print(gameObject.GetInstanceID());
		
		_rigidbody = rigidbody;
		
		// Raises the wheels' spin cap above Unity's default of 7 so throttle torque can spin them
		// faster.
		rearWheel.maxAngularVelocity = 100.0f;
		
		if (frontWheel) {
			frontWheel.maxAngularVelocity = 100.0f;
		}
		
		throttleSource = this.gameObject.AddComponent<AudioSource>();
		throttleSource.clip = throttleClip;
		throttleSource.pitch = 0.2f;
		throttleSource.loop = true;
		
		updateSoundEngine();
		
		
		// A lowered centre of mass and a larger inertia about X resist pitching; Fall resets both
		// to neutral values.
		_rigidbody.centerOfMass = new Vector3(0.0f, -0.6f, 0.0f);
		_rigidbody.inertiaTensor = new Vector3(6.0f, 1.0f, 1.0f);
		_rigidbody.drag = 0.0f;
		
		// Hit stays off while riding and is switched on by Fall.
		GetComponent<Hit>().enabled = false;
	}
	
	protected void OnDrawGizmos() {
		Gizmos.DrawSphere(transform.TransformPoint(rigidbody.centerOfMass),0.05f);
		Gizmos.DrawRay(transform.position, Vector3.forward*300.0f);
	}
	
	protected void FixedUpdate() {
		if (!falled) {
			if (drag) {
				dragTime += Time.deltaTime;
				// After more than 0.5 s of drag, a wheel whose squared angular speed is under 0.3
				// is locked. Releasing drag reassigns constraints below, which removes this lock.
				if (dragTime>0.5f) {
					if (rearWheel.angularVelocity.sqrMagnitude<0.3f) rearWheel.freezeRotation = true;
					if (frontWheel && frontWheel.angularVelocity.sqrMagnitude<0.3f) frontWheel.freezeRotation = true;
				}
				rearWheel.angularDrag = 10000.0f;
				if (frontWheel) frontWheel.angularDrag = 10000.0f;
			}
			else {
				dragTime = 0.0f;

				rearWheel.angularDrag = 0.05f;
				if (frontWheel) {
					frontWheel.angularDrag = 0.05f;
					// Wheels keep their X position and may spin only about X.
					frontWheel.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				}
				rearWheel.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				

				realThrottle = Mathf.Lerp(realThrottle, throttle, Time.fixedDeltaTime*3);

				if (throttle>0.0f) {


						// A throttle of 1 gives 200 units of torque about X, while angular drag is
						// 15 when throttling and 5 when coasting.
						rearWheel.AddTorque(new Vector3(throttle*200.0f, 0.0f, 0.0f));
						rearWheel.angularDrag = 15.0f;

				}
				else {

						rearWheel.angularDrag = 5.0f;
				}
			}
		}

		
	}
	
	protected void OnDisable() {
		throttle = 0.0f;
	}

	protected void Update() {
		if (falled) throttle = 0.0f;
		updateExhaust();
		updateSoundEngine();
	}
	#endregion
	#region Actions
	void updateExhaust() {
		// Emission has a floor of 5: throttle 1 gives 30 and throttle 2 gives 60; exhaust speed
		// has a floor of 1.5.
		exhaust.minEmission = Mathf.Max(5.0f, throttle*30.0f);
		exhaust.maxEmission = exhaust.minEmission;
		exhaust.localVelocity = new Vector3(0.0f, 0.0f, Mathf.Max(1.5f, throttle*3.0f));
	}
	
	public void Fall() {
		// The guard makes the ragdoll switch and Controller.Fall run once per bike.
		if (!falled) {
			falled = true;
			
			GetComponent<Hit>().enabled = true;
			
			Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
			
			// Freeing every child rigidbody and removing its Wheel component lets the parts tumble
			// loose.
			foreach (Rigidbody rb in bodies) {
				rb.constraints = RigidbodyConstraints.None;
				Destroy (rb.GetComponent<Wheel>());
			}
			
			throttle = 0.0f;
			_rigidbody.centerOfMass = new Vector3(0.0f, 0.0f, 0.0f);
			_rigidbody.inertiaTensor = new Vector3(1.0f, 1.0f, 1.0f);
			
			Controller.sharedController.Fall();
		}
	}
	
	void updateSoundEngine() {
		// The engine loop is kept at zero volume on every call.
		throttleSource.volume = 0.0f;

		

	}
	#endregion
}
