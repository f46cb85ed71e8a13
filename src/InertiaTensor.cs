/*
 * At start, replaces the attached rigidbody's inertia tensor with the value set in the inspector.
 */
using UnityEngine;

public class InertiaTensor : MonoBehaviour {
	public Vector3 inertiaTensor;
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	
		rigidbody.inertiaTensor = inertiaTensor;
	}
	
}
