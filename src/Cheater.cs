/*
 * Counts taps that end on this object's collider while the object is visible. The fifth hit sends
 * OnCheat to the GameObject and removes this component. Becoming invisible stops checking, but
 * count is kept.
 */
using UnityEngine;
using System.Collections;

public class Cheater : MonoBehaviour {
	
	int count=0;
	protected void OnBecameVisible() {
		StartCoroutine(check());
	}
	
	protected void OnBecameInvisible() {
		StopAllCoroutines();
	}
	
	IEnumerator check() {
		print("start check");
		Collider coll = collider;
		Camera camera = Camera.main;
		while (camera && coll) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Ended) {
					Ray ray = camera.ScreenPointToRay(touch.position);
					// Moving the ray origin 5 units back still hits a collider sitting very close
					// to the camera.
					ray.origin -= ray.direction.normalized * 5;
					RaycastHit hit;
					if (coll.Raycast(ray, out hit, 200.0f)) {
						print("count++");
						count++;
						
						if (count == 5) {
							gameObject.SendMessage("OnCheat", SendMessageOptions.DontRequireReceiver);
							
							Destroy(this);
						}
					}
					// A 0.2 s pause follows every ended touch, hit or not, which spaces out the
					// counted taps.
					yield return new WaitForSeconds(0.2f);
				}
			}
			yield return new WaitForEndOfFrame();
		}
		
		print("end check");
		
	}
}
