/*
 * Plays one-shot clips at world points through a pool of up to five AudioSources on child objects;
 * once the pool is full, the oldest source is taken from the front, restarted with the new clip
 * and returned to the back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SoundQueue : MonoBehaviour 
{
	const int queueSize = 5;
	
	static SoundQueue instance;
	
	public Queue<AudioSource> sources = new Queue<AudioSource>();
	
	public static SoundQueue Instance
	{
		get
		{
			if (!instance)
			{
				GameObject go = new GameObject("SoundQueue");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SoundQueue>();
			}
			return instance;
		}
	}
	
	public static void PlayClipAtPoint(AudioClip clip, Vector3 point)
	{
		if (Effects.GetEnabled())
		{
			Instance.Play(clip, point);
		}
	}
	
	protected void Play(AudioClip clip, Vector3 point)
	{
		AudioSource src = null;
		// The sixth call reuses the first source, which cuts its clip off if it is still playing.
		if (sources.Count < queueSize)
		{
			GameObject go = new GameObject("Source");
			go.transform.parent = gameObject.transform;
			src = go.AddComponent<AudioSource>();
		}
		else
		{
			src = sources.Dequeue();
		}
		
		src.clip = clip;
		src.transform.position = point;
		src.playOnAwake = false;
		src.Play();
		
		
		sources.Enqueue(src);
	}
}
