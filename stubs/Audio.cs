// Stand-in for Unity's audio (UnityEngine): clips have a length, sources play for it; nothing is heard, each Play is recorded.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Channels and stream are ignored here; Unity's clip keeps its channel count and
			// frequency.
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		double start;
		float vol = 1;

		public AudioClip clip { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0, 1); } }
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		// Until the clip's length at its pitch has passed, unless it loops.
		public bool isPlaying
		{
			get { return playing && clip && (loop || (Player.timeD - start) * Math.Abs(pitch) < clip.length); }
		}

		public void Play()
		{
			if (!clip) return;
			if (!enabled || !go.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			playing = true;
			start = Player.timeD;
			Player.Record("sound: " + clip.name);
		}

		public void Stop() { playing = false; }

		internal override void Enable()
		{
			if (playOnAwake && clip) Play();
		}

		internal override void Disable() { playing = false; }
		internal override void Copied() { playing = false; }
	}
}
