// Stand-in for the Unity engine: legacy Animation as state (a played state is enabled for its length).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		[SerializeField] float clipLength;
		public WrapMode wrapMode;
		public AnimationClip(float length) { clipLength = length; }
		public float length { get { return clipLength; } }
	}

	[Serializable]
	public class AnimationState
	{
		[SerializeField] internal string stateName;
		[SerializeField] internal AnimationClip clip;
		[NonSerialized] bool playing;
		[NonSerialized] double from;

		public string name { get { return stateName; } }
		public float length { get { return clip ? clip.length : 0f; } }
		bool Loops { get { return clip && clip.wrapMode is WrapMode.Loop or WrapMode.PingPong or WrapMode.ClampForever; } }
		internal double End { get { return Loops ? double.PositiveInfinity : from + length; } }
		internal bool Pending { get { return playing && PlayerLoop.time < End - 1e-6; } }

		/// Playing: from its start until its length passed (scaled time), or until stopped when it loops.
		public bool enabled
		{
			get { return Pending && PlayerLoop.time >= from - 1e-6; }
			set { if (value) StartAt(PlayerLoop.time); else playing = false; }
		}

		internal void StartAt(double start)
		{
			playing = true;
			from = start;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { stateName = newName, clip = clip });
		}

		/// Stops the others and plays the named state from its start.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			Stop();
			state.StartAt(PlayerLoop.time);
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		/// Plays the named state once the states playing now have ended.
		public AnimationState CrossFadeQueued(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return null;
			double start = PlayerLoop.time;
			foreach (AnimationState s in states)
				if (s != state && s.Pending && !double.IsInfinity(s.End))
					start = Math.Max(start, s.End);
			state.StartAt(start);
			return state;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
				s.enabled = false;
		}
	}
}
