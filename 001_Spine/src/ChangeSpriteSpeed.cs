using UnityEngine;

public class ChangeSpriteSpeed : MonoBehaviour
{
	public float mSpeedPercent;

	public string mAnimationName;

	private void Awake()
	{
		tk2dSpriteAnimator component = base.GetComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimationClip clipByName = component.GetClipByName(this.mAnimationName);
		// mSpeedPercent is a fraction: 0.5 turns 20 fps into 30 fps. The clip asset itself is
		// changed, so other animators sharing it are affected too.
		clipByName.fps += clipByName.fps * this.mSpeedPercent;
		component.Play(clipByName);
	}
}
