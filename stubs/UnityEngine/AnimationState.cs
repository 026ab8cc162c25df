// Stand-in for UnityEngine's AnimationState (play state of one clip inside an Animation).
namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationState
	{
		internal AnimationState(AnimationClip pClip, string pName, WrapMode pWrap) { clip = pClip; name = pName; wrapMode = pWrap; }
		public AnimationClip clip { get; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public float length => clip.length;
	}
}
