/*
 * Holds an inspector-set tab order number and has no behaviour of its own.
 */
using UnityEngine;

public class XPButton : MonoBehaviour {
	
	public int tabOrder;
}
