/*
 * A single persistent music player that crossfades: each new clip gets its own looping AudioSource
 * that starts silent, and Update raises the current source toward maxVolume while lowering every
 * other source to zero and then destroying it. The static calls only change state and set
 * needUpdate, and Update keeps fading for as long as any source is still changing. When music is
 * disabled, even the current source fades out, but it is kept rather than destroyed.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
	const float maxVolume = 0.5f;
	static Music instance;
	AudioSource current;
	
	static bool play = true;
	bool needUpdate;

	public static Music Instance
	{
		get
		{
			if (!instance)
			{
				GameObject go = new GameObject("Music");
				instance = go.AddComponent<Music>();
			} 
			return instance;
		}
	}

	public static void PlayMusic(AudioClip clip)
	{
		print ("Play Music");

		Instance.playMusic(clip);
	}
	
	public static void StopMusic()
	{
		Instance.stopMusic();
	}
	
	public static void NeedUpdate()
	{
		Instance.updateMusic();
	}

	protected void Awake()
	{
		if (!instance) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		} 
		else 
		{
			Destroy(gameObject);
		}
		useGUILayout = false;

		play = UserPrefs.MusicEnabled;
	}
	
	protected void Update()
	{
		if (needUpdate)
		{
			needUpdate = false;
			
			foreach (AudioSource asrc in gameObject.GetComponents<AudioSource>())
			{
				if (play && asrc == current)
				{
					//increase volume
					asrc.volume += Time.deltaTime * maxVolume; 
					// At 0.5 per second, a fade-in from zero takes about one second, and so does a
					// fade-out.
					if (asrc.volume < maxVolume)
					{
						needUpdate = true;
					}
				}
				else
				{
					asrc.volume -= Time.deltaTime * maxVolume;
					if (asrc.volume > 0)
					{
						needUpdate = true;
					}
					else if (asrc != current)
					{
						Destroy(asrc);
					}
				}
			}
		}
	}
	
	void playMusic(AudioClip clip)
	{
		AudioSource asrc = gameObject.AddComponent<AudioSource>();
		asrc.volume = 0f;
		asrc.clip = clip;
		asrc.loop = true;
		current = asrc;
		asrc.mute = false;
		asrc.Play();
		
		needUpdate = true;
	}
	
	void stopMusic()
	{
		current = null;
		needUpdate = true;
	}
	
	void updateMusic()
	{
		play = UserPrefs.MusicEnabled;
		needUpdate = true;
	}
}
