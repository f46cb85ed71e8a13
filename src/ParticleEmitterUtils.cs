/*
 * Extension that unparents an emitter, stops new emission and marks its animator to autodestruct.
 */
using UnityEngine;

public static class  ParticleEmitterUtils {
	public static void Detach(this ParticleEmitter emitter)
	{
		if (emitter)
		{
			emitter.transform.parent = null;
			emitter.GetComponent<ParticleAnimator>().autodestruct = true;
			emitter.emit = false;
		}
	}
}
