/*
 * Plays a short knockback hop. The unit is pushed backward against its facing over mAnimRuntime
 * seconds while it bounces between ground level and a small height, with movement, thinking and
 * attacking paused. The hop is triggered at most once per Initialize, when a hit leaves hitpoints
 * above zero but below half the starting value. It also runs on unspawn, where the completion
 * callback plays the spawning explosion and hides the object two seconds later. Stop restores
 * ground height, runs the callback and resumes thinking if the unit still has hitpoints.
 */
using UnityEngine;

public class KnockBack : DestructableComponent {
	public KnockBack() { }
	
	/// <summary>
	/// Total knockback time in seconds; each rise or fall of the bounce takes a third of it.
	/// </summary>
	private float mAnimRuntime = 0.5f;
	private float mHeightLimit = 0.1f;
	private float mFarness = 0.23f;
	private Spawning mSpawning;
	private System.Action mEvent;
	private Moving mMoving;
	private float mElapsed;
	private float mElapsed2;
	private Attacking mAttacking;
	private Thinking mThinking;
	private float mGroundY;
	private float mJumpY;
	private float mStartX;
	private float mEndX;
	private bool mKnockbackOnHalfLife;
	private float mHalfHitpoints;
	private SFXPlayer mEffect;
	
	protected override void Awake() {
		base.Awake();
		
		mEffect = SoundManager.AddSFX(gameObject, "pain", true);
		mEffect.mMinPitch = 1;
		mEffect.mMaxPitch = 2;
	}
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		// Listeners are attached only on the first Initialize, while mMoving is still null. The
		// flag and the threshold below are reset every time.
		if(mMoving == null) {
			mSpawning = pOwner.spawning;
			mMoving = pOwner.moving;
			mThinking = pOwner.thinking;
			mAttacking = pOwner.attacking;
			
			mSpawning.onSpawn += delegate(Spawning component, Vector3 location) {
				// Ground and peak heights are captured at spawn, so the bounce is relative to
				// where the unit was placed.
				mGroundY = transform.position.y;
				mJumpY = mGroundY + mHeightLimit;
			};
			
			mSpawning.onUnspawn += delegate(Spawning component, Vector3 location) {
				 
				 StartKnockBack(delegate() {
					component.PlayAnimator();
					Invoke("WillHide", 2f);
				});
			};
			
			owner.onAttacked += delegate(float hitpoints) {
				// Example: starting with 100 hitpoints sets the threshold to 50. A hit leaving 40
				// triggers one knockback; a hit leaving 0 does not.
				if(!mKnockbackOnHalfLife && hitpoints > 0 && hitpoints < mHalfHitpoints) {
				 	mKnockbackOnHalfLife = true;
					 StartKnockBack(delegate() {
					 	if(owner.hitpoints > 0) {
							mThinking.NextTask();
							mThinking.enabled = true;
						}
					});
				}
			};
		}
		
		mKnockbackOnHalfLife = false;
		mHalfHitpoints = pOwner.hitpoints * .5f;
	}
	
	private bool mDown;
	private Vector3 mPosition;
	private void WillHide() {
		gameObject.SetActive(false);
	}
	
	public void StartKnockBack(System.Action pOnDone = null) {
		mMoving.Stop();
		mThinking.enabled = false;
		
		mAttacking.Stop();
 
		mEvent = pOnDone;
		
		enabled = true;
		
		mDown = false;
		mElapsed = Time.time;
		mElapsed2 = mElapsed;
		mPosition = mMoving.location;
		mStartX = mPosition.x;
		// The end point lies mFarness behind the facing direction. With forward.x = 1 and a start
		// x of 2.0, the unit ends at 1.77.
		mEndX = mStartX + (-owner.forward.x * mFarness);
		
		mEffect.Play();
		
		PlayAnimator();
	}
	
	/// <summary>
	/// Y is snapped back to the ground, so the hop never ends in mid-air.
	/// </summary>
	public void Stop() {	
		mPosition.y = mGroundY;
		mMoving.location = mPosition;
		
		if(mEvent != null) {
			mEvent();
		}
		
		enabled = false;
		
		if(owner.hitpoints > 0) {
			mThinking.enabled = true;
		}
	}
	
	private void Update() {
		// Each bounce leg lasts a third of mAnimRuntime, then mDown flips and the leg timer
		// restarts. Since mDown starts false, the first leg goes from peak to ground.
		float delta = (Time.time - mElapsed) / (mAnimRuntime / 3f);
		if(mDown) {
			mPosition.y = Mathf.Lerp(mGroundY, mJumpY, delta);
		} else {
			mPosition.y = Mathf.Lerp(mJumpY, mGroundY, delta);
		}
		
		if(delta >= 1) {
			mDown = !mDown;
			mElapsed = Time.time;
		}
		
		// The horizontal push runs on its own timer over the full runtime and ends the knockback
		// when it reaches 1.
		delta = (Time.time - mElapsed2) / mAnimRuntime;
		mPosition.x = Mathf.Lerp(mStartX, mEndX, delta);
		
		mMoving.location = mPosition;
		if(delta >= 1) {
			Stop();
		}
	}
}
