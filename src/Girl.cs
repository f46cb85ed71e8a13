/*
 * Animates a character. Waved and Glade cross-fade into a one-off clip and then queue the standing
 * clip, and Waved also plays a random sound. OnCheat does the same with danceClip when it is set.
 */
using UnityEngine;

public class Girl : MonoBehaviour 
{
	public string stayClip = "stand";
	public string startClip = "start";
	public string gladeClip = "glade";
	public string danceClip;
	
	public AudioClip[] clips;
	
	public void Start() 
    {
		useGUILayout = false;
	}
	
	public void Waved() 
    {
		animation.CrossFade(startClip, 0.1f);
		animation.CrossFadeQueued(stayClip);		
		Effects.PlayClipAtPoint(clips, transform.position);
	}

	public void Glade() 
    {
		animation.CrossFade(gladeClip, 0.1f);
		animation.CrossFadeQueued(stayClip);		
	}
	
	protected void OnCheat() 
    {
		// With no dance clip name, the cheat is ignored.
		if (!string.IsNullOrEmpty(danceClip)) 
	    {
			animation.CrossFade(danceClip, 0.1f);
			animation.CrossFadeQueued(stayClip);		
		}
	}	
}
