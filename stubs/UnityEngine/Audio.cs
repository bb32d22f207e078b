// Stand-in for the Unity engine's AudioSource, AudioClip and ParticleSystem: there is no sound
// device or renderer here, so a clip heard is noted by name in Host.Sounds.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			PlayOneShot(clip);
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip sound)
		{
			if (sound != null && volume > 0)
				Host.Sounds.Add(sound.name);
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}
	}
}
