/*
 * Each frame sets this object's AudioSource volume to 1 or 0 from Effects.GetEnabled, so the sound
 * follows changes to the setting.
 */
using UnityEngine;

public class EffectsMute : MonoBehaviour
{
	private AudioSource source;
	
	public void Start()
    {
        source = audio;        
    }

    public void Update()
    {
        // An object without an AudioSource is skipped.
        if (source) {
            if (Effects.GetEnabled()) {
                source.volume = 1;
            } else {
               source.volume = 0;
            }
        }
    }
}
