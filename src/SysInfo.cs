/*
 * A debug overlay drawn with immediate-mode GUI on every OnGUI pass. It stacks labels inside one
 * full-screen area: device model and name, graphics device ID, memory and pixel fill rate,
 * processor type, screen pixel count, and fill rate per pixel.
 */
using UnityEngine;

public class SysInfo : MonoBehaviour {
	public void OnGUI() {
		// BeginArea and EndArea must stay paired; every label between them stacks vertically
		// inside the full-screen rectangle.
		GUILayout.BeginArea (new Rect (0,0, Screen.width, Screen.height));
		GUILayout.Label (string.Format ("Device model:{0}", SystemInfo.deviceModel));
		GUILayout.Label (string.Format ("Device name:{0}", SystemInfo.deviceName));
		GUILayout.Label (string.Format ("Graphics device ID:{0}", SystemInfo.graphicsDeviceID));
		GUILayout.Label (string.Format ("Graphics memory size:{0}", SystemInfo.graphicsMemorySize));
		GUILayout.Label (string.Format ("Graphics Pixel Fillrate:{0}", SystemInfo.graphicsPixelFillrate));
		GUILayout.Label (string.Format ("Processor type:{0}", SystemInfo.processorType));
		GUILayout.Label (string.Format ("Pixels count:{0}", Screen.width * Screen.height));
		// 1f forces float division; e.g. a fill rate of 2000 on a 1000×500 screen gives 2000 /
		// 500000 = 0.004.
		GUILayout.Label (string.Format ("Full rate / rixels:{0}", 1f*SystemInfo.graphicsPixelFillrate / (Screen.width * Screen.height)));
		GUILayout.Label (string.Format ("Device model:{0}", SystemInfo.deviceModel));
		GUILayout.Label (string.Format ("Device model:{0}", SystemInfo.deviceModel));
		GUILayout.EndArea();
	}

}
