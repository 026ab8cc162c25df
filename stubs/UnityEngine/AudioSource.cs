// Stand-in for UnityEngine's AudioSource: play state only (a clip plays for its length / pitch; nothing is heard).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		bool mPlaying;
		float mStart;

		public bool isPlaying => mPlaying && clip != null && (loop || Time.time - mStart < clip.length / Mathf.Max(pitch, 0.01f));
		public void Play() { PlayDelayed(0); }
		/// <summary>Playing (isPlaying) from now; the clip's time runs from pDelay seconds on.</summary>
		public void PlayDelayed(float delay) { mPlaying = true; mStart = Time.time + delay; }
		public void Stop() { mPlaying = false; }
		/// <summary>Fire and forget: does not change what the source plays.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }

		private void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}
	}
}
