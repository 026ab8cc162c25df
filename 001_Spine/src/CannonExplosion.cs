/*
 * Destroys its own object 0.2 seconds after the sprite animator reports its clip complete, using a
 * handler set in Start.
 */
using System;
using UnityEngine;

public class CannonExplosion : MonoBehaviour
{
	public tk2dSpriteAnimator mAnimator;

	private void Start()
	{
		this.mAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
		{
			UnityEngine.Object.Destroy(base.gameObject, 0.2f);
		};
	}
}
