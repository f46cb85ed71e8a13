/*
 * Removes the more-games button at start unless the product settings enable the games link.
 */
using UnityEngine;

public class GetMoreGamesButton : MonoBehaviour {
	protected void Start() {
		useGUILayout = false;
		if (ProductInfo.Instance.showGamesLink == false) {
			Destroy(gameObject);
		}
	}	
}
