/*
 * Speeds up or slows the named clip by a fraction on Awake and plays it; a value of 0.5 turns 20
 * fps into 30.
 */
using UnityEngine;

public class ChangeSpriteSpeed : MonoBehaviour
{
	public float mSpeedPercent;

	public string mAnimationName;

	private void Awake()
	{
		tk2dSpriteAnimator animator = base.GetComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimationClip clip = animator.GetClipByName(this.mAnimationName);
		clip.fps += clip.fps * this.mSpeedPercent;
		animator.Play(clip);
	}
}
