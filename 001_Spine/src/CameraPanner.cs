/*
 * Pans this object horizontally from single-touch drags and lets it coast after a flick. Update
 * reads the first touch. A Began phase calls OnPush, which records the start screen position,
 * world position and time. Ended or Canceled calls OnRelease, which turns the horizontal world
 * distance and the elapsed time into an acceleration through GameUtility.ComputeAcceleration. In
 * Push state each frame shifts x by the drag's world delta; in Accelerating state x drifts while
 * the acceleration decays by mFriction. Every move ends in Align, which clamps x to mMin..mMax and
 * writes the transform.
 */
using UnityEngine;

public class CameraPanner : MonoBehaviour
{
	public enum eState
	{
		Push,
		Accelerating,
		Idle
	}

	public Camera mCam;

	/// <summary>
	/// Applied once per frame, not per second, so coasting lasts a number of frames: at 0.9 an
	/// acceleration of 1 falls below the 0.01 stop threshold after about 44 frames.
	/// </summary>
	public float mFriction = 0.9f;

	private Vector3 mCurrentPos;

	public float mMin;

	public float mMax;

	private Transform mTransform;

	private CameraPanner.eState mState = CameraPanner.eState.Idle;

	protected Vector2 mScreenHalf;

	private float mAcceleration;

	private float mInitTime;

	private float mMinAccel;

	private Vector3 mInitPos;

	private Vector3 mLastUpdatePos;

	private Vector3 mTmpPos;

	private bool mIsPush;

	private Vector3 mTmpPos2;

	public Vector3 position
	{
		get
		{
			return this.mCurrentPos;
		}
		set
		{
			this.mCurrentPos = value;
			// Setting the position clamps it and moves the transform at once.
			this.Align();
		}
	}

	protected virtual void Awake()
	{
		this.mTransform = base.transform;
		if (this.mCam == null)
		{
			this.mCam = tk2dUIManager.Instance.UICamera;
		}
		// Only x is ever changed afterwards, so y and z keep the starting transform values.
		this.mCurrentPos = base.transform.position;
	}

	protected virtual void Start()
	{
		this.Align();
	}

	private void OnEnable()
	{
		this.mIsPush = false;
		this.mState = CameraPanner.eState.Idle;
	}

	private void OnPush(Vector3 pPos)
	{
		this.mIsPush = true;
		this.mState = CameraPanner.eState.Push;
		this.mLastUpdatePos = pPos;
		this.mTmpPos = pPos;
		this.mInitTime = Time.time;
		this.mInitPos = this.mCam.ScreenToWorldPoint(pPos);
	}

	private void OnRelease(Vector3 pPos)
	{
		this.mIsPush = false;
		pPos = this.mCam.ScreenToWorldPoint(pPos);
		this.mAcceleration = GameUtility.ComputeAcceleration(this.mInitPos.x, pPos.x, Time.time - this.mInitTime);
		// A flick must exceed 0.5 to start coasting; a slower release stops the pan.
		if (Mathf.Abs(this.mAcceleration) > 0.5f)
		{
			this.mState = CameraPanner.eState.Accelerating;
		}
		else
		{
			this.mState = CameraPanner.eState.Idle;
		}
	}

	public void Align()
	{
		if (this.mCurrentPos.x > this.mMax)
		{
			this.mCurrentPos.x = this.mMax;
		}
		else if (this.mCurrentPos.x < this.mMin)
		{
			this.mCurrentPos.x = this.mMin;
		}
		this.mTransform.position = this.mCurrentPos;
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			this.mTmpPos = Input.touches[0].position;
			TouchPhase phase = Input.touches[0].phase;
			if (phase == TouchPhase.Began)
			{
				if (!this.mIsPush)
				{
					this.OnPush(this.mTmpPos);
				}
				// Began and Ended (or Canceled) frames only record state; no movement is applied
				// on those frames.
				return;
			}
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
			{
				if (this.mIsPush)
				{
					this.OnRelease(this.mTmpPos);
				}
				return;
			}
		}
		switch (this.mState)
		{
		case CameraPanner.eState.Idle:
			return;
		case CameraPanner.eState.Push:
			// Last minus current world x moves the camera against the finger, so the content
			// appears to follow the drag.
			this.mCurrentPos.x += this.mCam.ScreenToWorldPoint(this.mLastUpdatePos).x - this.mCam.ScreenToWorldPoint(this.mTmpPos).x;
			this.mLastUpdatePos = this.mTmpPos;
			break;
		case CameraPanner.eState.Accelerating:
			if (Mathf.Abs(this.mAcceleration) <= 0.01f)
			{
				this.mState = CameraPanner.eState.Idle;
				return;
			}
			// Subtracting means a positive acceleration moves x toward mMin.
			this.mCurrentPos.x -= this.mAcceleration * Time.smoothDeltaTime;
			this.mAcceleration *= this.mFriction;
			break;
		}
		this.Align();
	}
}
