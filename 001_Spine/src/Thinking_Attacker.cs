/*
 * Attack AI. Each NextTask asks the owning player for targets that pass Attacking.Attackable; it
 * attacks them if any are found and otherwise walks. Single-target units lock onto the first
 * target and search again 0.1 s after it dies or is cancelled. Multi-target units merge newly
 * found targets into the running attack. Spawn starts walking, and unspawn stops the animator and
 * pending invokes.
 */
using UnityEngine;

public class Thinking_Attacker : Thinking {
	public Thinking_Attacker() { }
	
	private Spawning mSpawning;
	private Attacking mAttacking;
	private Moving mMoving;
	private KnockBack mKnockback;
	private bool mMultipleAttacking;
	private PlayerIngame mPlayer;
	
	protected override void Start() {
		base.Start();
		
		mSpawning = GetComponent<Spawning>();
		mSpawning.onSpawn += OnSpawn;
		mSpawning.onUnspawn += OnUnSpawn;
	}
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		if(mAttacking == null) {
			mAttacking = pOwner.attacking;
			mMultipleAttacking = ((CharacterData)pData).multipleAttacking;
			mPlayer = pOwner.owner;
		}
		
		if(mMoving == null) {
			mMoving = pOwner.moving;
		}
		
		if(mKnockback == null) {
			mKnockback = pOwner.knockback;
		}
		
		enabled = true;
	}
	
	protected void OnSpawn(Spawning pComponent, Vector3 pLocation) {
		enabled = true;
		
		mMoving.Move();
	}
	
	protected void OnUnSpawn(Spawning pComponent, Vector3 pLocation) {
		if(mAnimator != null) {
			StopAnimator();
		}
		
		enabled = false;
		
		// Drops any pending NextTask invoke, so an unspawned unit doesn't resume.
		CancelInvoke();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
		
		if(mSpawning != null) {
			mSpawning.onUnspawn -= OnUnSpawn;
			mSpawning.onSpawn -= OnSpawn;
		}
	}
	
	private Destructable[] mTargets;
	
	private bool SearchComparer(Destructable pTarget) {
		return mAttacking.Attackable(pTarget);
	}

	public override void NextTask() {
		base.NextTask();
		
		// Attacking.enabled is true from Attack until Stop, so it marks a running attack.
		if(!mAttacking.enabled) {
			mTargets = mPlayer.SearchVulnerable(mMultipleAttacking, SearchComparer);
			
			if(mTargets == null || mTargets.Length == 0) {
				if(!mMoving.enabled) {
					mMoving.Move();
				}
			} else {
				if(!mMultipleAttacking) {
					mAttacking.Attack(mTargets[0], delegate(Destructable target, Attacking.eState state) {
						if(state == Attacking.eState.TargetDied || state == Attacking.eState.Cancel) {
							// Attacking stays enabled after TargetDied and Cancel. Without this
							// Stop, NextTask would never start a new search.
							mAttacking.Stop();

							Invoke("NextTask", 0.1f);
						}
					});
				} else {
					mAttacking.Attack(mTargets, delegate(Destructable target, Attacking.eState state) {
						if(state == Attacking.eState.Done) {
							Invoke("NextTask", 0.1f);
						}
					});
				}
			}
		} else {
			// While an attack runs, only multi-target units act: they add found targets, or walk
			// again if none are found.
			if(mMultipleAttacking) {
				mTargets = mPlayer.SearchVulnerable(mMultipleAttacking, SearchComparer);
				
				if(mTargets.Length > 0) {
					mAttacking.Attack(mTargets);
				} else {
					if(!mMoving.enabled) {
						mMoving.Move();
					}
				}
			}
		}
	}
}
