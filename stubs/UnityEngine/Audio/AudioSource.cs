// Stand-in for Unity's UnityEngine.AudioSource: keeps its clip and settings and counts the clip's length while "playing"; sounds nothing.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		public float spatialBlend;

		public float maxDistance = 500f;

		public AudioMixerGroup outputAudioMixerGroup;

		private bool playing;

		private bool paused;

		private float playedTime;

		private float resumedAt;

		public bool isPlaying
		{
			get
			{
				if (!playing || paused)
				{
					return false;
				}
				if (loop)
				{
					return true;
				}
				// Unity reports real playback, but this stub counts the time since Play, scaled by
				// the absolute pitch, against clip.length.
				float played = playedTime + (Time.time - resumedAt) * Mathf.Abs(pitch);
				return clip != null && played < clip.length;
			}
		}

		public void Play()
		{
			playing = true;
			paused = false;
			playedTime = 0f;
			resumedAt = Time.time;
		}

		public void Pause()
		{
			if (playing && !paused)
			{
				playedTime += (Time.time - resumedAt) * Mathf.Abs(pitch);
				paused = true;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				resumedAt = Time.time;
			}
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}
	}
}
