/*
 * Handles a wheel's contact: dirt particles follow the first contact point while relative speed
 * exceeds 2, contact normals push the rigidbody, and inContact is set on enter and stay and
 * cleared on exit.
 */
using UnityEngine;

public class Wheel : MonoBehaviour 
{
	const int traceCount = 100;

	public ParticleEmitter dirt;
	public bool inContact;
	Transform dirtTransform;
	Transform _transform;
	Rigidbody _rigidbody;
	
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout = false;
		_rigidbody = rigidbody;
		dirtTransform = dirt.transform;
		_transform = transform;
		dirt.emit = false;
	}
	
	protected void OnDisable()
	{
		if (dirt)
		{
			dirt.emit = false;
		}
	}

	protected void OnCollisionEnter(Collision coll)
	{
		updateDirt(coll);
		inContact = true;
	}
	
	protected void OnCollisionStay(Collision coll)
	{
		updateDirt(coll);
		// The unit force is split across the contacts, so four contacts give 0.25 each.
		float power = 1.0f / coll.contacts.Length;
		foreach(var cp in coll.contacts)
		{
			// Normals more than 120 degrees from the velocity, as when moving straight into a
			// surface, add no force.
			if (Vector3.Angle(_rigidbody.velocity, cp.normal) < 120.0f)
			{
				_rigidbody.AddForce(cp.normal * power);
			}
		}
		inContact = true;
	}
	
	protected void OnCollisionExit(Collision collision)
	{
		dirt.emit = false;
		inContact = false;
	}
	
	void updateDirt(Collision coll)
	{
		float vel = coll.relativeVelocity.magnitude;
		if (vel > 2.0f)
		{
			ContactPoint cp = coll.contacts[0];
			dirtTransform.position = cp.point;
			dirtTransform.rotation = Quaternion.LookRotation(_transform.position - cp.point, Vector3.left);
			dirt.emit = true;
			dirt.localVelocity = new Vector3(vel, 0, 0);
		}
		else
		{
			dirt.emit = false;
		}
	}
}
