/*
 * On a collision it plays a random hit sound through SoundQueue at the first contact point. No
 * sound plays if the other object is on the Rider layer, if the squared impact force is 9 or less,
 * or if this side's collider is listed in ignores.
 */
using System;
using UnityEngine;

public class Hit : MonoBehaviour 
{
	public AudioClip[] hit;	
	public Collider[] ignores;
	
	protected void Start() 
	{
		useGUILayout = false;
	}
	
	protected void OnCollisionEnter(Collision coll) 
	{
		if (coll.gameObject.layer != Const.Rider) 
	    {
			// Comparing the squared magnitude with 9 means the force must exceed 3.
			if (coll.impactForceSum.sqrMagnitude > 9) 
		    {
				if (ignores == null || Array.IndexOf(ignores, coll.contacts[0].thisCollider) == -1) 
			    {
					SoundQueue.PlayClipAtPoint(hit[UnityEngine.Random.Range(0, hit.Length)], coll.contacts[0].point);
				}
			}
		}
	}
}
