/*
 * When Execute is called, sends methodName with value up the hierarchy; having no receiver is
 * allowed.
 */
using UnityEngine;

public class MessageSender : MonoBehaviour {
	public string methodName;
	public object value; 
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
	}
	
	public void Execute() {
		SendMessageUpwards(methodName, value, SendMessageOptions.DontRequireReceiver);
	}
}
