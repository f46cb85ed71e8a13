using UnityEngine;

public class LeadBolt : MonoBehaviour
{
	public static void ShowAd ()
	{
		#if UNITY_ANDROID
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		using (AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity",activityObject) )
		{
			leadBolt.Call ("loadAd", "YOUR_LEADBOLT_SECTION_ID");
		}
		#endif
	}

	public static void showOfferWall ()
	{
		#if UNITY_ANDROID
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		using (AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity",activityObject) )
		{
			leadBolt.Call ("loadAd", "YOUR_LEADBOLT_OFFERWALL_SECTION_ID"); 
		}
		
		#endif
	}
}
