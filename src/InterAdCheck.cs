using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InterAdCheck : MonoBehaviour
{
	public const string serviceUrl = "http://gamefiles.example/Android/TX2Free/2_85/TX2Free.txt?t=";
	
	public const string appId = "";

	public CountryDetection countryDetection;

	public void Awake ()
	{	
		#if UNITY_ANDROID
			useGUILayout = false;		
			StartCoroutine("getInterAds");
			StartCoroutine(countryDetection.Locate());
		#endif
	}
	
	IEnumerator getInterAds ()
	{
		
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
		
		
		PlayerPrefs.SetString ("ServerAnswer", download.text);
		PlayerPrefs.Save ();
		
		FullScreenAd.initFullScreen ();
	}

	
	protected void OnApplicationPause  (bool pause)
	{
		if(!pause)
		{
			String country = PlayerPrefs.GetString ("CountryCode", "XX");
			
			if(country.Equals("XX"))
			{
				print("!!!!!!!!!!!!! no country try again");
				StartCoroutine(countryDetection.Locate());

			}
			StartCoroutine("getInterAds");
		}
	}

	protected void OnApplicationFocus  (bool pause)
	{
		if(!pause)
		{
			String country = PlayerPrefs.GetString ("CountryCode", "XX");
			
			if(country.Equals("XX"))
			{
				print("!!!!!!!!!!!!! no country try again");
				StartCoroutine(countryDetection.Locate());
			}
			StartCoroutine("getInterAds");
		}
	}
}
