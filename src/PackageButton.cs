/*
 * A package-selection button that shows its lock object while the package at packageIndex is
 * unpurchased. It rechecks on start and on every index change, and reports presses upward as
 * PackageButtonPressed, passing itself.
 */
using UnityEngine;

public class PackageButton : MonoBehaviour {
	
	private int _packageIndex;
	public GameObject lockObject;
	
	public int packageIndex {
		get {
			return _packageIndex;
		}
		set {
			_packageIndex = value;
		    // Setting the index refreshes the lock at once, so a freshly cloned button shows the
		    // right state before Start runs.
		    checkLock();
		}
	}
	
	// Use this for initialization
	protected void Start () {
		useGUILayout = false;
		checkLock();
	}
	
	public void OnPressed() {
		SendMessageUpwards("PackageButtonPressed", this, SendMessageOptions.DontRequireReceiver);
	}
	
	private void checkLock() {
		// packageIndex must lie within ProductInfo's package array; the default index 0 is checked
		// if nothing sets it.
		if(!ProductInfo.Instance.packages[packageIndex].Purchased)
			lockObject.SetActiveRecursively(true);
		else
			lockObject.SetActiveRecursively(false);	
	}
}
