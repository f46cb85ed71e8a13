/*
 * Passes a body part's collisions with objects on the Const.Land layer to its Rider, when one is
 * assigned.
 */
using UnityEngine;

public class Bone : MonoBehaviour 
{
	public Rider rider;
	
	protected void Start () {
		useGUILayout = false;
	}
	
	protected void OnCollisionEnter(Collision coll) {
		if (rider && coll.gameObject.layer==Const.Land) {
			
			rider.OnBoneCollision(coll);
		}
	}
}
