/*
 * Passes analytics calls to a Java plugin class through Unity's Android bridge. On first use of
 * any member, the static constructor looks up the plugin class and the current Unity activity once
 * and keeps both in static fields. Each public method then makes one static Java call with its own
 * arguments. StartSession is the only call that also hands over the activity and the tracking id;
 * the others pass strings only.
 */
using UnityEngine;

/// <summary>
/// Forwards sessions, page views and events to the phone's analytics plugin.
/// </summary>
public static class GoogleAnaylitcs
{
	private const string TRACKING_ID = "YOUR_GOOGLE_ANALYTICS_ID";

	private static AndroidJavaClass cls_Plugin;
	private static AndroidJavaObject obj_Activity;

	static GoogleAnaylitcs()
	{
		cls_Plugin = new AndroidJavaClass("com.google.analytics.unity.AnalyticsPlugin");
		AndroidJavaClass jcls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		obj_Activity = jcls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public static void StartSession()
	{
		cls_Plugin.CallStatic("startSession", obj_Activity, TRACKING_ID);
	}

	public static void EndSession()
	{
		cls_Plugin.CallStatic("endSession");
	}

	public static void pageView(string page)
	{
		cls_Plugin.CallStatic("trackPageView", page);
	}

	public static void trackEvent(string category, string value)
	{
		cls_Plugin.CallStatic("trackEvent", category, value);
	}

	public static void trackButtonEvent(string name, string value)
	{
		cls_Plugin.CallStatic("trackButtonEvent", name, value);
	}

	public static void TrackEvent(string category, string action, string label)
	{
		// The three-argument form sends a null value to the same four-argument Java call.
		TrackEvent(category, action, label, null);
	}

	/// <summary>
	/// label and value may be null.
	/// </summary>
	public static void TrackEvent(string category, string action, string label, string value)
	{
		cls_Plugin.CallStatic("trackEvent", category, action, label, value);
	}
}
