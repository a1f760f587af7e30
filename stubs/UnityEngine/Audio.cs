/*
 * Stand-in for the engine's sound, which makes no sound here: an AudioClip has a length, and an
 * AudioSource "plays" its clip for that length of real time (or until stopped, when looping);
 * one-shots count as playing for their clip's length too.
 */
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[NonSerialized] float mLength;

		public float length
		{
			get { return mLength; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.mLength = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;
		[NonSerialized] float oneShotEnd;

		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				bool main = playing && clip != null && (loop || now < startedAt + clip.length);
				return main || now < oneShotEnd;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
			oneShotEnd = 0f;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length);
			}
		}
	}
}
