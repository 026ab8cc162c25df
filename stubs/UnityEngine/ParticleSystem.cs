// Stand-in for UnityEngine's ParticleSystem: play state and time only, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5;
		public bool loop = true;
		bool mPlaying;
		float mStart;

		float Elapsed => Time.time - mStart;
		public bool isPlaying => mPlaying && (loop || Elapsed < duration);
		/// <summary>Seconds into the current cycle.</summary>
		public float time => !mPlaying ? 0 : loop ? Elapsed % duration : Mathf.Min(Elapsed, duration);
		public int particleCount => isPlaying ? 1 : 0;

		public void Play(bool withChildren = true) { if (!isPlaying) { mStart = Time.time; mPlaying = true; } }
		public void Stop(bool withChildren = true) { mPlaying = false; }
		public void Clear(bool withChildren = true) { }
	}
}
