/*
 * Opens the store page for the inspector-set game id, after flagging a full-screen ad as showing
 * and logging the click.
 */
using UnityEngine;

public class GameLinkButton : MonoBehaviour {
	public string androidID;
	public string iosID;
	public string name;
	
	public void Execute()
	{
		FullScreenAd.isShowingFullScreenAd = true;
		GoogleAnaylitcs.trackButtonEvent(name + " QUARORIO", "0");
		Application.OpenURL ("market://details?id="+androidID);
	}
}
