/*
 * Static bridge to an Android Java plugin class for Facebook ads. The static constructor resolves
 * that class and the current Unity activity once, before the first use. Each method then calls a
 * static Java method with the activity to load an interstitial, load a banner or destroy the
 * banner, and the two load calls also pass a placement ID.
 */
using UnityEngine;

public class FacebookAds : MonoBehaviour  {

	private const string TRACKING_ID = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";

    private const string BANNER_ID = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";


    private static AndroidJavaClass cls_Facade;
    private static AndroidJavaObject obj_Activity;

    /// <summary>
    /// If this constructor throws, every later access to the class fails too.
    /// </summary>
    static FacebookAds()
    {      
        //init native class 
        Debug.Log("inside GA constructor"); 
        cls_Facade = new AndroidJavaClass("com.quaravo.facebookadplugin2.FaceBookAdsPlugin");
        Debug.Log("facade is " + cls_Facade);
        AndroidJavaClass jcls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //get unity activity, required for extending ad classes 
        obj_Activity = jcls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");            
    }

    public static void loadInter(){

		Debug.Log("start session");
        cls_Facade.CallStatic("loadAd", obj_Activity, TRACKING_ID, "PROD");
    }

    public static void loadBanner()
    {
        cls_Facade.CallStatic("loadBanner", obj_Activity, BANNER_ID, "PROD");
    }

    public static void destroyBanner()
    {
        cls_Facade.CallStatic("destroyBanner", obj_Activity);
    }
}
