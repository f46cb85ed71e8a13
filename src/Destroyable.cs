/*
 * Breaks an object apart when something on an allowed layer hits it hard enough, or when Die is
 * started from outside. After an optional delay it unparents itself, removes every child collider
 * and spawns particle effects. Mesh-shaped emitters are copied onto each child mesh, and plain
 * ones spawn at the object's position. It then plays one of the death clips and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Destroyable : MonoBehaviour {
	public float timer;
	public ParticleEmitter[] emitters;
	public AudioClip[] dieClips;
	/// <summary>
	/// Minimum impact strength along the first contact normal, compared squared: a value of 3 needs
	/// a squared projection above 9.
	/// </summary>
	public float impactForceSum = 1;
	/// <summary>
	/// -1 sets every bit, so by default a hit from any layer can count.
	/// </summary>
	public LayerMask mask = -1;
	
	private bool died;
	
	// Use this for initialization
	protected void Start () {
	}
	
	protected void OnCollisionEnter(Collision collision) {
		// Shifting 1 by the layer index gives that layer's bit; e.g. layer 8 gives 256, which must
		// be set in mask.
		if((1<<collision.gameObject.layer & mask.value) > 0) {
			// Only the part of the impact along the first contact's normal counts, and squared
			// lengths are compared to avoid a square root.
			if(Vector3.Project(collision.impactForceSum, collision.contacts[0].normal).sqrMagnitude > Mathf.Pow(impactForceSum, 2))
				StartCoroutine(Die());
        }
	}
	
	public IEnumerator Die() {
		// died keeps a later collision or trigger from starting the sequence again while the first
		// run is still waiting on its timer.
		if(!died) {
			died = true;
			if(timer > 0)
				yield return new WaitForSeconds(timer);
			var trans = transform;
			trans.parent = null;
			foreach(var collider in gameObject.GetComponentsInChildren<Collider>())
				Destroy(collider);
			foreach(var emitter in emitters) {
				var emitterFilter = emitter.GetComponent<MeshFilter>();
				// An emitter template with a MeshFilter is a mesh-surface emitter: one copy per
				// child mesh, placed at that mesh's origin with unit scale, given the same shared
				// mesh, fired once and detached so it survives the Destroy below.
				if(emitterFilter) {
					foreach(var filter in gameObject.GetComponentsInChildren<MeshFilter>()) {
						var e = (ParticleEmitter)Instantiate(emitter);
						var t = e.transform;
						t.parent = filter.transform;
						t.localScale = Vector3.one;
						t.localPosition = Vector3.zero;
						t.localRotation = Quaternion.identity;
						var f = e.GetComponent<MeshFilter>();
						f.sharedMesh = filter.sharedMesh;
						e.Emit();
						e.emit = false;
						e.Detach();
					}
				}
				else {
					// Other templates get one unparented copy at the object's position that keeps
					// emitting, so the Destroy below does not remove it.
					var e = (ParticleEmitter)Instantiate(emitter);
					var t = e.transform;
					t.position = trans.position;
					e.emit = true;
				}
			}
			
			Effects.PlayClipAtPoint(dieClips, trans.position);
			
			Destroy(gameObject);
		}
	}	
}
