/*
 * Static gate for sound effects. The enabled flag is read from UserPrefs.Effects once and cached
 * until NeedUpdate marks it stale. Both PlayClipAtPoint overloads play only while the flag is set.
 */
using UnityEngine;

static public class Effects
{
    private static bool effectsEnabled;
	private static bool needUpdate = true;	
	
	/// <summary>
	/// Call this after the effects setting changes, so the next GetEnabled reloads it.
	/// </summary>
	public static void NeedUpdate() {
		needUpdate = true;
	}
	
	public static bool GetEnabled() {
		if (needUpdate) {
			effectsEnabled = UserPrefs.Effects;
			needUpdate = false;
		}	
		
		return effectsEnabled;
	}
	
    public static void PlayClipAtPoint(AudioClip clip, Vector3 pos)
    {
		if (GetEnabled()) {
            AudioSource.PlayClipAtPoint(clip, pos);
		}
    }

    public static void PlayClipAtPoint(AudioClip[] clips, Vector3 point) 
    {
        if (GetEnabled()) 
        {
            // A null or empty clip array plays nothing.
            if (clips != null && clips.Length > 0) 
            {
                PlayClipAtPoint(ArrayUtils.RandomItem(clips), point);
            }
        }
    }
}
