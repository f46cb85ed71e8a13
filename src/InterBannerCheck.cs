using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;

public class InterBannerCheck : MonoBehaviour
{
	public const string serviceUrl = "http://gamefiles.example/Android/TX2Free/2_85/Banners/TX2Free.txt?t=";
	
	public const string appId = "";

	public void Awake ()
	{
		useGUILayout = false;
		#if UNITY_ANDROID
				StartCoroutine ("getInterAdsBanners");
		#endif
	}
	
	IEnumerator getInterAdsBanners ()
	{

		yield return new WaitForSeconds(5);
		
		//new way to get lastest data faster, to avoid caching
		long currentTime = DateTime.Now.ToFileTime ();
		string url = string.Format (serviceUrl + currentTime, string.Empty);
		print (url);
		
		WWW download = new WWW (url);		
		
		yield return download;
		if (download.error != null) {
			print (download.error);
			yield break;
		}
		print (download.text);
		
		
		PlayerPrefs.SetString ("ServerAnswerBanners", download.text);
		PlayerPrefs.Save ();


		AndroidAdMob.InitBannerAds ();
	}
}
