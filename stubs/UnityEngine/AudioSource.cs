// Stand-in for UnityEngine.AudioSource: nothing is heard. It plays its clip on the frame loop's unscaled clock:
// isPlaying stays true while the clip's length (divided by the pitch) runs, unless paused, stopped or looping.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float maxDistance = 500f;
		public float spatialBlend;
		public AudioMixerGroup outputAudioMixerGroup;

		bool playing;
		bool paused;
		float elapsed;
		float lastTime;

		public bool isPlaying
		{
			get
			{
				Advance();
				return playing && !paused;
			}
		}

		// Moves the play head to now; a clip that ran out stops.
		void Advance()
		{
			float now = Time.unscaledTime;
			if (playing && !paused)
				elapsed += System.Math.Max(0f, now - lastTime) * Mathf.Abs(pitch);
			lastTime = now;
			if (playing && !loop && (clip == null || elapsed >= clip.length))
				playing = false;
		}

		public void Play()
		{
			playing = true;
			paused = false;
			elapsed = 0f;
			lastTime = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			elapsed = 0f;
		}

		public void Pause()
		{
			Advance();
			paused = true;
		}

		public void UnPause()
		{
			Advance();
			paused = false;
		}
	}
}
