/*
 * A lazy singleton that creates its own GameObject on first access, plus a launch counter kept in
 * PlayerPrefs.
 */
using UnityEngine;

public class GSApp : MonoBehaviour 
{
    private static GSApp instance;

	public static GSApp Instance
    {
		get
        {
			if (!instance)
            {
                GameObject o = new GameObject("GSApp");
                instance = o.AddComponent<GSApp>();
            }

			return instance;
        }
    }
	
	public static int LaunchCount
	{
		get
		{
			// Returns 0 until a value has been stored; the setter writes the value to disk at
			// once.
			return PlayerPrefs.GetInt("launchCount");
		}
		set
		{
			PlayerPrefs.SetInt("launchCount", value);
			PlayerPrefs.Save ();
		}
		
	}
}
