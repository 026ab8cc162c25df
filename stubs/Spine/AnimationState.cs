// Stand-in for the Spine runtime's AnimationState and Animation (plain state; no skeleton data is read).
namespace Spine
{
	public class Animation
	{
		public string Name;
		public float Duration;

		public Animation(string pName, float pDuration)
		{
			Name = pName;
			Duration = pDuration;
		}
	}

	public class AnimationState
	{
		// There is no skeleton data, so every animation lasts this long.
		public const float PlaceholderDuration = 1f;

		public Animation Animation;
		public float Time;
		public bool Loop;

		public void SetAnimation(string pName, bool pLoop)
		{
			Animation = new Animation(pName, PlaceholderDuration);
			Time = 0;
			Loop = pLoop;
		}

		public void Update(float pDelta)
		{
			Time += pDelta;
		}
	}
}
