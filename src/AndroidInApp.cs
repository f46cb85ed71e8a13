using UnityEngine;

public class AndroidInApp : MonoBehaviour{

		#if UNITY_ANDROID
		void Awake (){
		if (ProductInfo.Instance.isBilling == false){
			Destroy (gameObject);
		}		
		}
		
		void Start () {
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!! AndroidInApp Start");
		IABAndroid.init( "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
    	DontDestroyOnLoad(this.gameObject);
		
    	IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
    	IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
    	IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
    	IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
    	IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
    	IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
    	IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
    	IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}
	
	void OnEnable(){
	}
	
    void OnDisable()
    {
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!! AndroidInApp OnDisabled");
    	IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
    	IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
    	IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
    	IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
    	IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
    	IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
    	IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
    	IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;

    }
	
	void billingSupportedEvent( bool isSupported )
    {
        Debug.Log( "billingSupportedEvent: " + isSupported );
    }
	
    void purchaseSignatureVerifiedEvent( string signedData, string signature )
    {
        Debug.Log( "purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature );
    }


    void purchaseSucceededEvent( string productId )
    {
        Debug.Log( "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!purchaseSucceededEvent: " + productId );
		
		PackageInfo pack = ProductInfo.Instance.GetPackageByAndroidID( productId );
		pack.Purchased = true;
		
		UIPanelManager.instance.MoveBack();
		
		MessageBox.Find().Show("Thank you for your purchase!", "OK", () => {
				int index = System.Array.IndexOf(ProductInfo.Instance.packages , pack);
            	App.CurrentPackageIndex = index;
        		UIPanelManager.instance.BringIn("Levels");
			});

    }


    void purchaseCancelledEvent( string productId )
    {
        Debug.Log( "purchaseCancelledEvent: " + productId );
		ProductInfo.Instance.GetPackageByAndroidID( productId ).Purchased = false;
		UIPanelManager.instance.MoveBack();
		
		MessageBox.Find().Show("Your purchase has been canceled.", "OK", null);
    }


    void purchaseRefundedEvent( string productId )
    {
        Debug.Log( "purchaseRefundedEvent: " + productId );
		ProductInfo.Instance.GetPackageByAndroidID( productId ).Purchased = false;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Your purchase has been refunded.", "OK", null);
    }


    void purchaseFailedEvent( string productId )
    {
        Debug.Log( "purchaseFailedEvent: " + productId );
		ProductInfo.Instance.GetPackageByAndroidID( productId ).Purchased = false;
		UIPanelManager.instance.MoveBack();
		MessageBox.Find().Show("Your purchase has been failed.", "OK", null);
    }


    void transactionsRestoredEvent()
    {
        Debug.Log( "transactionsRestoredEvent" );
    }


    void transactionRestoreFailedEvent( string error )
    {
        Debug.Log( "transactionRestoreFailedEvent: " + error );
    }
	#endif
	
	
}
