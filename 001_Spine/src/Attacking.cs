/*
 * Drives a unit's melee attack loop. Each finished attack animation deals damage to the current
 * target, or to every target in the list, reports the outcome through a delegate, and starts
 * another swing while targets stay attackable. Initialize reads stats from CharacterData and
 * leaves the component disabled. Attack stops movement, enables the component and subscribes
 * OnDoneAnimation to the animator's completion event; Stop removes that subscription and clears
 * the state. Multi-target mode is turned on from the data's multipleAttacking flag and is never
 * turned off here.
 */
using UnityEngine;
using System.Collections.Generic;

public class Attacking : DestructableComponent {
	public Attacking() { }

	public delegate void AttackingDelegate(Destructable pTarget, eState pState);
	public enum eState {
		Attacked,
		TargetDied,
		Cancel,
		Done
	}
	
	public float range;
	public float speed;
	public float damage;
	/// <summary>
	/// Seconds to wait before each attack animation, during which the moving animation plays; zero
	/// or less starts the attack animation at once.
	/// </summary>
	private float mAttackDelay;
	
	private Moving mMoving;
	private AttackingDelegate mEvent;
	private Destructable mTarget;
	private bool mHasPunchEffect;
	private SFXPlayer mPunchEffect;
	private List<Destructable> mTargets;
	private bool mMultipleAttacking;
	public List<Destructable> attackList {
		get {
			return mTargets;
		}
	}
	public bool multipleAttacking {
		get {
			return mMultipleAttacking;
		}
	}
	public Destructable target {
		get {
			return mTarget;
		}
	}
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		if(mMoving == null) {
			mMoving = GetComponent<Moving>();
		}
		
		CharacterData data = (CharacterData)pData;
		damage = data.baseAttack;
		speed = data.baseAttackSpeed;
		range = data.baseAttackRange;
		mAttackDelay = data.attackDelay;
		
		// The punch sound and the animation-event hook are added only on the first Initialize
		// whose data has a non-empty punchSFX, so later Initialize calls don't subscribe
		// OnEventTrigger again.
		if(mPunchEffect == null) {
			if(data.punchSFX != null) {
				if(data.punchSFX.Length > 0) {
					mHasPunchEffect = true;
					mPunchEffect = SoundManager.AddSFX(gameObject, data.punchSFX, true);
					GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered += OnEventTrigger;
				}
			}
		}
		
		// The list is allocated once; 4 is only its starting capacity.
		if(data.multipleAttacking && mTargets == null) {
			mMultipleAttacking = true;
			mTargets = new List<Destructable>(4);
		}
		
		// The component stays disabled until Attack is called; enabled acts as the busy flag that
		// Thinking_Attacker checks.
		enabled = false;
	}
	
	public override void OnInitAnimation() {
		base.OnInitAnimation();
		animatorSpeed = speed;
	}
	
	/// <summary>
	/// Unhooks the completion handler, drops the callback, the target and the target list, and
	/// disables the component. In single-target mode it does nothing when there is no target.
	/// </summary>
	public void Stop() {
		// Multi-target attacks never set mTarget.
		if(mTarget != null || mMultipleAttacking) {
			if(mAnimator != null) {
				mAnimator.AnimationCompleted -= OnDoneAnimation;
			}
			
			mTarget = null;
			mEvent = null;
			enabled = false;
			
			if(mMultipleAttacking) {
				mTargets.Clear();
			}
		}
	}
	
	/// <summary>
	/// Replaces any earlier target and callback. The handler is added after _Attack, so the first
	/// damage lands when the first animation finishes.
	/// </summary>
	public void Attack(Destructable pTarget, AttackingDelegate pEvent = null) {
		mTarget = pTarget;
		
		mMoving.Stop();
		
		enabled = true;
		mEvent = pEvent;
		_Attack();
		
		mAnimator.AnimationCompleted += OnDoneAnimation;
	}
	
	/// <summary>
	/// Targets accumulate, each once, and callbacks are chained, so repeated calls while already attacking add
	/// to the fight rather than restart it; the completion handler is subscribed only on the first
	/// call.
	/// </summary>
	public void Attack(Destructable[] pTargets, AttackingDelegate pEvent = null) {
		// Valid only in multi-target mode, because mTargets is null otherwise.
		foreach(Destructable target in pTargets) {
			if(!mTargets.Contains(target)) {
				mTargets.Add(target);
			}
		}
		
		mMoving.Stop();
		
		mEvent += pEvent;
		_Attack();
		
		if(!enabled) {
			enabled = true;
			mAnimator.AnimationCompleted += OnDoneAnimation;
		}
	}
	
	/// <summary>
	/// With a delay, the moving animation plays first and PlayAnimator is invoked by name after
	/// mAttackDelay seconds. Without an animator the delay is skipped.
	/// </summary>
	private void _Attack() {
		if(mAttackDelay <= 0 || mAnimator == null) {
			PlayAnimator();
		} else {
			mMoving.PlayAnimator();
			Invoke("PlayAnimator", mAttackDelay);
		}
	}
	
	/// <summary>
	/// This is the only place damage is dealt. In single-target mode the target is checked before
	/// and after the hit. If it is still attackable, the callback gets Attacked and a new swing
	/// starts. If the hit makes it unattackable, the callback gets Cancel. If it was already
	/// unattackable, the callback gets TargetDied once and the animator stops.
	/// </summary>
	private void OnDoneAnimation(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip pClip) {
		if(!mMultipleAttacking) {
			if(mTarget != null) {
				if(Attackable(mTarget)) {
					mTarget.OnAttacked(owner, damage);
					
					if(Attackable(mTarget)) {
						if(mEvent != null) {
							mEvent(mTarget, eState.Attacked);
						}
					
						_Attack();
					} else {
						if(mEvent != null) {
							mEvent(mTarget, eState.Cancel);
						}
					}
				} else {
					if(mEvent != null) {
						mEvent(mTarget, eState.TargetDied);
						mEvent = null;
					}
					
					StopAnimator();
				}
			} else {
				Stop();
			}
		} else {
			if(mTargets.Count > 0) {
				Destructable target = null;
				
				// Walks backward so that RemoveAt(i) never shifts an index still to be visited.
				// Example: in [A,B,C], removing C at index 2 leaves A and B at 0 and 1.
				for(int i = mTargets.Count - 1; i >= 0; i--) {
					target = mTargets[i];
					
					if(Attackable(target)) {
						target.OnAttacked(owner, damage);
						
						if(Attackable(target)) {
							if(mEvent != null) {
								mEvent(target, eState.Attacked);
							}
						} else {
							if(mTargets.Count > 0) {
								mTargets.RemoveAt(i);
								
								if(mEvent != null) {
									mEvent(target, eState.Cancel);
								}
							} else {
								break;
							}
						}
					} else {
						// Targets that are unattackable before the hit (dead, knocked back or out
						// of range) are dropped without any callback.
						mTargets.RemoveAt(i);
					}
				}
				
				// A new swing starts only while someone is left. Otherwise the callback gets Done
				// with a null target, and Stop resets everything.
				if(mTargets.Count > 0) {
					_Attack();
				} else {
					if(mEvent != null) {
						mEvent(null, eState.Done);
						mEvent = null;
					}
					
					Stop();
				}
			} else {
				if(mEvent != null) {
					mEvent(null, eState.Done);
					mEvent = null;
				}
				
				Stop();
			}
		}
	}
	
	private void OnEventTrigger(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip pClip, int pFrame) {
		mPunchEffect.Play();
	}
	
	/// <summary>
	/// Null is never attackable. A Tower qualifies at any hitpoints, other objects only above zero.
	/// An object whose knockback component is enabled is refused, and all other cases depend on
	/// range.
	/// </summary>
	public bool Attackable(Destructable pObject) {
		if(pObject != null) {
			if(pObject.hitpoints > 0 || pObject as Tower != null) {
				if(pObject.knockback != null) {
					if(!pObject.knockback.enabled) {
						return IsWithinAttackRange(pObject);
					}
					
					return false;
				} else {
					return IsWithinAttackRange(pObject);
				}
			}
			
			return false;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Only the x axis counts. At x=1.0 with range 0.5, targets from 0.5 to 1.5 inclusive are in
	/// reach, whatever their y or z.
	/// </summary>
	public bool IsWithinAttackRange(Destructable pObj) {
		if(Mathf.Abs(mMoving.location.x - pObj.mTransform.position.x) > range) {
			return false;
		} else {
			return true;
		}
	}
}
