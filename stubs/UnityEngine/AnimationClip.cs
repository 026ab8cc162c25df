// Stand-in for UnityEngine's AnimationClip (a placeholder with a name and a length in seconds).
namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		/// <summary>Settable here so placeholders can be given lengths; 1 second by default.</summary>
		public float length { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
	}
}
