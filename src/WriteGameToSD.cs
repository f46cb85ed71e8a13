/*
 * On quit, writes a fixed marker text to a fixed file path on external storage, creating the file
 * first when it is absent.
 */
using UnityEngine;

public class WriteGameToSD : MonoBehaviour
{
	public WriteGameToSD ()
	{
	}

	protected void OnApplicationQuit()
	{
		print("WriteGame on Quit");
		
		if (System.IO.File.Exists("/sdcard/vellatix/save"))
		{
			System.IO.File.WriteAllText("/sdcard/vellatix/save", "Game saved");
		}
		else
		{
			System.IO.File.Create("/sdcard/vellatix/save").Close();
			System.IO.File.WriteAllText("/sdcard/vellatix/save", "Game saved");
		}
	}
}
