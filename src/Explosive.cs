/*
 * A physics bomb that explodes on a hard impact, on a direct Explode call, or after a short random
 * delay once it receives Fall. Exploding spawns a detached particle burst and plays a clip. It
 * sends Fall to everything within 5 units unless dontDie is set, so nearby explosives go off in a
 * staggered chain. It also pushes nearby rigidbodies outward and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour {
	
	public ParticleEmitter emitterSource;
	public AudioClip[] clips;
	public bool dontDie;
	private bool failed = false;
	private bool exploded = false;
	
	// Use this for initialization
	protected void Start () {
		this.gameObject.isStatic = false;
	}
	
	public float power = 1000;
	
	protected void OnCollisionEnter(Collision coll) {
		// Comparing against 4 squared means the impact vector must be longer than 4.
		if(coll.impactForceSum.sqrMagnitude > Mathf.Pow(4,2))
			Explode();
	}
	
	protected IEnumerator Fall() {
		// failed makes repeated Fall messages schedule only one delayed explosion, 0.4 to 1 second
		// later.
		if(!failed) {
			failed = true;
			yield return new WaitForSeconds(UnityEngine.Random.Range(.4f, 1f));
			Explode();
		}
	}
	
	public void Explode() {
		// Impact, Fall and an activator can each reach Explode; exploded keeps the effect to a
		// single run.
		if(exploded)
			return;
		exploded = true;
		var trans = transform;

		var emitter = (ParticleEmitter)Instantiate(emitterSource, trans.position, Quaternion.identity);
		emitter.Emit();
		emitter.Detach();

		Effects.PlayClipAtPoint(clips, trans.position);
		foreach(var coll in Physics.OverlapSphere(trans.position, 5f)) {
			if(!dontDie)
				coll.SendMessageUpwards("Fall", SendMessageOptions.DontRequireReceiver);
			var body = coll.rigidbody;
			if(body)
				body.AddExplosionForce(power, trans.position, 5f);
		}
		
		Destroy(gameObject);
	}
}
