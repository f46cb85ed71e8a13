using UnityEngine;

/// <summary>
/// The rider on the bike: leans the bike with tilt, jumps while a wheel is on the ground and lets
/// go of the bike (a ragdoll) when a bone hits the land.
/// </summary>
public class Rider : MonoBehaviour
{
	public Bike bike;
	public Transform root;
	public float tilt = 0.0f;
	public float tiltTorque = 100.0f;
	public float jumpSpeed = 4.0f;
	public float jumpDelay = 0.5f;

	bool fallen = false;
	float lastJump = -1000.0f;

	protected void Awake()
	{
		if (!bike)
		{
			bike = ComponentHelper.GetParentComponent<Bike>(this);
		}
		if (!root)
		{
			root = transform;
		}
	}

	protected void Start()
	{
		useGUILayout = false;
	}

	protected void FixedUpdate()
	{
		if (!fallen && bike)
		{
			bike.rigidbody.AddTorque(new Vector3(tilt * tiltTorque, 0.0f, 0.0f));
		}
	}

	/// <summary>
	/// Pushes the bike up when a wheel touches the ground, at most once per jumpDelay seconds.
	/// </summary>
	public void Jump()
	{
		if (fallen || !bike || Time.time - lastJump < jumpDelay)
		{
			return;
		}
		if (onGround(bike.rearWheel) || onGround(bike.frontWheel))
		{
			lastJump = Time.time;
			bike.rigidbody.AddForce(Vector3.up * jumpSpeed, ForceMode.VelocityChange);
		}
	}

	bool onGround(Rigidbody wheelBody)
	{
		if (!wheelBody)
		{
			return false;
		}
		Wheel wheel = wheelBody.GetComponent<Wheel>();
		return wheel && wheel.inContact;
	}

	public void OnBoneCollision(Collision coll)
	{
		Fall();
	}

	/// <summary>
	/// Once: the bones become a free ragdoll moving on with the bike's speed, the rider leaves the
	/// bike and the bike falls (which tells the Controller).
	/// </summary>
	public void Fall()
	{
		if (fallen)
		{
			return;
		}
		fallen = true;
		Vector3 velocity = bike ? bike.rigidbody.velocity : Vector3.zero;
		foreach (Bone bone in GetComponentsInChildren<Bone>())
		{
			Rigidbody body = bone.rigidbody;
			if (body)
			{
				body.isKinematic = false;
				body.velocity = velocity;
			}
		}
		transform.parent = null;
		if (bike)
		{
			bike.Fall();
		}
	}
}
