/*
 * The first time anything enters the trigger while a Controller exists, asks it to save the bike's
 * state, plays a particle burst and a sound, then removes this component so it cannot fire again.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public ParticleEmitter emitter;
	
	public AudioClip clip;
	
	protected void Start() {
		emitter.emit = false;
		useGUILayout = false;
	}
	
	protected void OnTriggerEnter(Collider coll) {
		if (Controller.sharedController) {
			Controller.sharedController.CheckpointSave(this);
			emitter.Emit();
			emitter.transform.parent = null;
			
			Effects.PlayClipAtPoint(clip, transform.position);
			
			Destroy(this);
		}
	}
}
