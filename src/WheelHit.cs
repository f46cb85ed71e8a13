/*
 * Plays a random hit clip at the first contact for impacts faster than 3, and resets detector on
 * every collision.
 */
using UnityEngine;

public class WheelHit : MonoBehaviour 
{
	public AudioClip[] hit;
	public RotationDetector detector;
	
	// Use this for initialization
	protected void Start ()
	{
		useGUILayout = false;
	}
	
	protected void OnCollisionEnter(Collision coll)
	{
		if (coll.relativeVelocity.magnitude > 3)
		{
			SoundQueue.PlayClipAtPoint(hit[Random.Range(0, hit.Length)], coll.contacts[0].point);
		}
		detector.Reset();
	}
}
