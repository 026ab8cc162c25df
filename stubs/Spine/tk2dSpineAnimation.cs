// Stand-in for the Spine-tk2d runtime's tk2dSpineAnimation: plays animationName on its state.
using UnityEngine;

public class tk2dSpineAnimation : MonoBehaviour
{
	public string animationName;
	public bool loop = true;
	public float timeScale = 1;

	private Spine.AnimationState mState;
	private string mLastName;
	private bool mLastLoop;

	// A changed animationName restarts the state; a changed loop only changes its Loop.
	public Spine.AnimationState state
	{
		get
		{
			if (mState == null)
				mState = new Spine.AnimationState();
			if (animationName != mLastName)
			{
				mLastName = animationName;
				mLastLoop = loop;
				if (animationName == null)
					mState.Animation = null;
				else
					mState.SetAnimation(animationName, loop);
			}
			else if (loop != mLastLoop)
			{
				mLastLoop = loop;
				mState.Loop = loop;
			}
			return mState;
		}
	}

	private void Awake()
	{
		mState = null;
		mLastName = null;
	}

	private void Update()
	{
		state.Update(Time.deltaTime * timeScale);
	}
}
