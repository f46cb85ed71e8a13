// Stand-in for the StartApp Android SDK wrapper: no ads are loaded or shown, each call is logged.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd()
		{
			Debug.Log("StartAppWrapper.loadAd()");
		}

		public static void showAd()
		{
			Debug.Log("StartAppWrapper.showAd()");
		}
	}
}
