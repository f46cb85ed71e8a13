/*
 * Declares a target transform and private cached-transform and offset fields, with no methods.
 */
using UnityEngine;

public class Offset : MonoBehaviour {
	public Transform target;
	
	private Transform _transform;
	private Vector3 offset;
}
