// Stand-in for the game engine (UnityEngine): a sound source that plays nothing but records what it
// plays: playedClips (Play and PlayOneShot, in order) and, for PlayClipAtPoint,
// AudioSource.clipsPlayedAtPoint. isPlaying is true from Play until Stop.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public struct PlayedAtPoint
		{
			public AudioClip clip;
			public Vector3 position;
			public float volume;
		}

		public static readonly List<PlayedAtPoint> clipsPlayedAtPoint = new List<PlayedAtPoint>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public List<AudioClip> playedClips = new List<AudioClip>();
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			playedClips.Add(clip);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			playedClips.Add(clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			clipsPlayedAtPoint.Add(new PlayedAtPoint { clip = clip, position = position, volume = volume });
		}

		internal override void EngineAwake()
		{
			if (playOnAwake && clip != null && enabledFlag) {
				Play();
			}
		}

		internal override void AfterCloned()
		{
			playedClips = new List<AudioClip>();
			playing = false;
		}
	}
}
