// Stand-in for Unity's legacy Animation (UnityEngine): clips by name, each playing for its length at its speed; nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's WrapMode also has Clamp, equal to Once; this stub leaves it out.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		// As long as its curves: the last key's time.
		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>
		/// Only the latest key time is kept, as the clip's length, and the curve itself is dropped:
		/// no property, such as a sprite's frame, ever changes here, whereas Unity animates the
		/// named property while the clip plays.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			foreach (Keyframe k in curve.keys) length = Math.Max(length, k.time);
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public sealed class AnimationCurve
	{
		public Keyframe[] keys { get; set; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	}

	public sealed class AnimationState
	{
		internal bool playing;
		internal double start;
		WrapMode? wrap;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1;
		public float length { get { return clip.length; } }
		public WrapMode wrapMode { get { return wrap ?? clip.wrapMode; } set { wrap = value; } }

		internal bool Playing
		{
			get
			{
				WrapMode w = wrapMode;
				return playing && (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || (Player.timeD - start) * Math.Abs(speed) < length);
			}
		}

		internal AnimationState Copy()
		{
			return new AnimationState(clip, name) { speed = speed, wrap = wrap };
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip def;

		// The default clip; setting it also lists it under its name.
		public AnimationClip clip
		{
			get { return def; }
			set
			{
				def = value;
				if (value != null && states.Find(s => s.clip == value) == null) AddClip(value, value.name);
			}
		}

		public bool isPlaying { get { return states.Exists(s => s.Playing); } }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		public bool Play() { return def != null && Play(states.Find(s => s.clip == def)); }
		public bool Play(string animation) { return Play(this[animation]); }

		// Stops the others; a state already playing goes on without rewinding.
		bool Play(AnimationState state)
		{
			if (state == null) return false;
			foreach (AnimationState s in states) if (s != state) s.playing = false;
			if (!state.Playing)
			{
				state.playing = true;
				state.start = Player.timeD;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) s.playing = false;
		}

		internal override void Copied()
		{
			states = states.ConvertAll(s => s.Copy());
		}
	}
}
