// Stand-in for the Unity engine: sound as state (AudioClip, AudioSource, AudioListener).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] float clipLength = 1f;
		public AudioClip(string name, float length = 1f) { this.name = name; clipLength = length; }
		public float length { get { return clipLength; } }
	}

	/// Plays for the clip's length (in real time, divided by the pitch), or until stopped when it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt;

		internal override void EngineAwake()
		{
			if (playOnAwake && clip)
				Play();
		}

		public bool isPlaying
		{
			get { return playing && clip && (loop || PlayerLoop.realtime < startedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f) - 1e-6); }
		}

		public void Play()
		{
			playing = clip != null;
			startedAt = PlayerLoop.realtime;
		}
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		/// A "One shot audio" object at the point playing the clip, destroyed after the clip's length.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, (clip ? clip.length : 0f) * Math.Max(Time.timeScale, 0.01f));
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
