// Stand-in for the Mobilecore Android SDK: no offers are shown, each call is logged.
using UnityEngine;

namespace UnityAndroid
{
	public class MobilecoreAndroid
	{
		public MobilecoreAndroid(string devHash, int logLevel, GameObject listener)
		{
			Debug.Log("new MobilecoreAndroid(" + devHash + ", " + logLevel + ", "
				+ (listener != null ? listener.name : "null") + ")");
		}

		public void RunOneOffer()
		{
			Debug.Log("MobilecoreAndroid.RunOneOffer()");
		}

		public void ShowOfferwall()
		{
			Debug.Log("MobilecoreAndroid.ShowOfferwall()");
		}
	}
}
