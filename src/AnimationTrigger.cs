/*
 * The first collider to enter calls girl.Waved once, then this component removes itself.
 */
using UnityEngine;

public class AnimationTrigger : MonoBehaviour
{
	public Girl girl;
	
	protected void OnTriggerEnter (Collider collider)
	{
		girl.Waved ();
		
		Destroy (this);
	}
}
