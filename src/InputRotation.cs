using UnityEngine;

/// <summary>
/// Spins the rigidbody around its vertical axis from horizontal touch drags, and otherwise applies
/// a slight constant torque.
/// </summary>
public class InputRotation : MonoBehaviour{
	Rigidbody body;
	
	protected void Start() {
		body = rigidbody;
		useGUILayout = false;
	}
	
	protected void FixedUpdate () {
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Moved) {
				body.AddTorque(new Vector3(0, touch.deltaPosition.x / 20, 0));
			}
			
			
			// Returns after the first touch whatever its phase, so while any finger is down the
			// idle torque is skipped.
			return;
		}
		
		// KEEP UP
		body.AddTorque(new Vector3(0, -0.01f, 0));
	}
}
