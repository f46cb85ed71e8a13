/*
 * When anything enters this trigger, starts the linked Destroyable's Die coroutine by name and
 * then destroys the trigger object; with no target it does nothing.
 */
using UnityEngine;

public class DestroyableTrigger : MonoBehaviour {
	
	public Destroyable target;
	
	
	protected void OnTriggerEnter(Collider coll) {
		if(target) { 
			print ("OnTriggerEnter");
			target.StartCoroutine("Die");
			Destroy(this.gameObject);
		}
	}
}
