/*
 * A collectible pickup that bobs and spins while visible and, when anything enters its trigger,
 * reports the bonus to the shared Controller, plays a sound and a particle burst at its spot, then
 * destroys itself. Start caches the transform and the resting position that the animation offsets
 * from.
 */
using UnityEngine;
using System.Collections;

public class Bonus : MonoBehaviour {
	public AudioClip clip;
	public ParticleEmitter emitterSource;
	
	private Transform _transform;
	/// <summary>
	/// Resting position captured in Start; each frame's bob is added to this fixed point, not to
	/// the current position, so the motion never drifts.
	/// </summary>
	private Vector3 origin;

	// Use this for initialization
	protected void Start () {
		_transform = transform;
		origin = _transform.position;
	}
	
	public void Apply() {
		Controller.sharedController.OnBonus();
		Effects.PlayClipAtPoint(clip, _transform.position);
		var emitter = (ParticleEmitter)Instantiate(emitterSource, _transform.position, Quaternion.identity);
		emitter.Emit();
		// Detaching lets the emitted particles outlive the bonus object destroyed on the next
		// line.
		emitter.Detach();
		Destroy(gameObject);
	}
	
	protected void OnTriggerEnter(Collider coll) {
		Apply();
	}
	
	protected void OnBecameVisible() {
		// The animation runs only while a camera sees the renderer; going invisible stops every
		// coroutine on this component.
		StartCoroutine(animate());
	}
	
	protected void OnBecameInvisible() {
		StopAllCoroutines();
	}
		
	
	private IEnumerator animate() {
		while(true) {
			// sin(2t) times 0.3 bobs ±0.3 units around origin, one cycle about every 3.14 seconds,
			// while yaw grows 50 degrees per second.
			_transform.position = origin + new Vector3(0, Mathf.Sin(Time.time*2)*.3f, 0);
			_transform.eulerAngles = new Vector3(0, Time.time*50, 0);
			yield return new WaitForEndOfFrame();
		}
	}
}
