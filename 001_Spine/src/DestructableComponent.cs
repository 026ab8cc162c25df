/*
 * Base for behaviours attached to a Destructable. Each one starts disabled in Awake and plays the
 * animator clip named after its own runtime class, at a rate scaled by animatorSpeed. The animator
 * is resolved lazily on the first PlayAnimator call.
 */
using UnityEngine;

public class DestructableComponent : MonoBehaviour
{
    protected tk2dSpriteAnimator mAnimator;
	protected float mClipFps;
	protected float mTargetClipFps;
	protected tk2dSpriteAnimationClip mClip;

    private Destructable mOwner;
    private float mAnimationSpeed;
    private string mTypeName;

    /// <summary>
    /// Target rate is speed times clip fps, for example 1.5 x 12 = 18. mClipFps is only known after
    /// OnInitAnimation, so a speed set earlier is multiplied by whatever fps was loaded at that
    /// moment.
    /// </summary>
    public float animatorSpeed {
		get {
			return mAnimationSpeed;
		}
		set {
            mAnimationSpeed = value;
            mTargetClipFps = value * mClipFps;
		}
	}

    public Destructable owner
    {
        get
        {
            return mOwner;
        }
    }

	protected virtual void Awake()
	{
		enabled = false;
	}

	public virtual void Initialize(Destructable pOwner, IData pData)
	{
		mOwner = pOwner;
	}

	public virtual void OnInitAnimation()
	{
        mTypeName = GetType().Name;
		mAnimator = mOwner.animator;
		// A subclass therefore needs a clip whose name matches its class name.
		mClip = mAnimator.GetClipByName(mTypeName);
		mClipFps = mClip.fps;
	}

	public void PlayAnimator()
	{
		if (mAnimator == null)
		{
			OnInitAnimation();
		}
		mAnimator.Play(mClip, 0, mTargetClipFps);
	}

	public void StopAnimator()
	{
		// Stops only this component's own clip, leaving another component's animation running.
		if (mAnimator.CurrentClip.name == mTypeName)
		{
			mAnimator.Stop();
		}
	}

	public virtual void OnGameOver()
	{
		
	}
}
