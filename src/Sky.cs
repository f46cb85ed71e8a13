/*
 * Moves this object to the main camera's position each frame, after any camera movement done in
 * Update.
 */
using UnityEngine;

public class Sky : MonoBehaviour {
	Transform mainCamera;
	Transform _transform;
	
	protected void Awake()
	{
		_transform = transform;
	}

	protected void Start () 
	{
		mainCamera = Camera.main.transform;
	}
	
	protected void LateUpdate()
	{
		_transform.position = mainCamera.position;
	}
}
