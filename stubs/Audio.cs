// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener, AudioSettings, and
// UnityEngine.Audio's AudioMixer and AudioMixerGroup): nothing is heard, sources play on the game
// clock for their clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		double playingUntil;
		double oneShotUntil;

		public AudioClip clip;
		public bool loop;
		float volumeValue = 1f;
		public float pitch = 1f;
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		/// <summary>
		/// Kept within 0..1, as the engine does.
		/// </summary>
		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Math.Clamp(value, 0f, 1f); }
		}

		public bool isPlaying
		{
			get { return Time.now < playingUntil || Time.now < oneShotUntil; }
		}

		public void Play()
		{
			PlayScheduled(Time.now);
		}

		public void PlayScheduled(double time)
		{
			if (clip != null)
				playingUntil = loop ? double.MaxValue : time + clip.length;
		}

		public void SetScheduledEndTime(double time)
		{
			playingUntil = time;
		}

		public void Stop()
		{
			playingUntil = 0;
			oneShotUntil = 0;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				oneShotUntil = Math.Max(oneShotUntil, Time.now + clip.length);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class AudioSettings
	{
		public static double dspTime
		{
			// Game time here, while Unity's dspTime follows the audio system's own clock.
			get { return Time.now; }
		}
	}
}

namespace UnityEngine.Audio
{
	public sealed class AudioMixer : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		/// <summary>
		/// Stores any name and returns true, while Unity returns false when the mixer has no
		/// exposed parameter of that name.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			floats[name] = value;
			return true;
		}
	}

	public sealed class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; } = new AudioMixer();
	}
}
