/*
 * At start, shifts every listed panel's world position by the same translation, once.
 */
using UnityEngine;

public class MovePanels : MonoBehaviour {
	public UIPanel[] panels;
	public Vector3 translation;
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		foreach(var panel in panels)
			panel.transform.position += translation;
	}
}
