using UnityEngine;

public class AppleStoreKit : MonoBehaviour{
#if UNITY_IPHONE
	void Awake (){
		Debug.LogWarning ("finded AppleStoreKit");
		if (ProductInfo.Instance.isBilling == false){
			Destroy (this.gameObject);
		}
	}
#else
	protected void Start() {
		Destroy (gameObject);
	}
#endif
}
