/*
 * On animation completion, deactivates the object and returns it to EffectFactory's pool under
 * mEffectName.
 */
using UnityEngine;

public class SpriteAnimatorEffect : MonoBehaviour {

	private tk2dSpriteAnimator mAnimator;
	public string mEffectName ;
	
	// Use this for initialization
	void Start () {
		mAnimator = GetComponent<tk2dSpriteAnimator>();
		mAnimator.AnimationCompleted = delegate (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
			gameObject.SetActive(false);
			EffectFactory.UnloadEffect(mEffectName, gameObject);		
		};
	}

}
