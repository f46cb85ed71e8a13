/*
 * Logs a button event and opens the QUARORIO link; Execute is private, so it is reached by name
 * through a Unity message.
 */
using UnityEngine;
public class AppiaQUARORIO : MonoBehaviour {


	private void Execute() {
		GoogleAnaylitcs.trackButtonEvent ("QUARORIOFreeGames","0");
		FullScreenAd.openQUARORIOLink ();
	}
}
