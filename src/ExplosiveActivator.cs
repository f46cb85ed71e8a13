/*
 * Anything entering the trigger starts a countdown of sleepTimer seconds, 5 by default, after
 * which the linked Explosive explodes and the activator destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class ExplosiveActivator : MonoBehaviour {

	public Explosive target;
	public float sleepTimer = 5;
	
	protected IEnumerator OnTriggerEnter(Collider coll) {
		yield return new WaitForSeconds(sleepTimer);
		target.Explode();
		Destroy(gameObject);
	}
}
