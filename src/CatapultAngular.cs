/*
 * Keeps its rigidbody asleep until the first collision, waits timer seconds, then applies moment
 * as angular acceleration each physics step for about 2 s and puts the body back to sleep. The
 * active flag limits this to once per object.
 */
using UnityEngine;
using System.Collections;

public class CatapultAngular : MonoBehaviour {
	public float timer = 1f;
	public Vector3 moment;
	bool active=false;
	
	void Start() {
		rigidbody.Sleep();
	}
	
	protected IEnumerator OnCollisionEnter(Collision coll) {
		if (!active) {
			active = true;
			
			yield return new WaitForSeconds(timer);
			
			StartCoroutine(applyMoment());
		}
	}
	
	IEnumerator applyMoment() {
		float time = 2f;
		Rigidbody body = rigidbody;
		body.WakeUp();
		while (time>0) {
			body.AddTorque(moment, ForceMode.Acceleration);
			// With Unity's default 0.02 s fixed step, the loop runs about 100 times.
			time -= Time.fixedDeltaTime;
			yield return new WaitForFixedUpdate();
		}
		body.Sleep();
	}
}
