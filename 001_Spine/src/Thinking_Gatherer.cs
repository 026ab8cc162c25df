/*
 * Runs the gatherer loop: walk backward to the player's main resource, gather there, carry the
 * load forward to the main tower, add the resource value to the wallet, and repeat. Setting state
 * applies that state's movement and facing. Idle, set on spawn, turns straight into
 * MovingToResource. NextTask detects arrival by x distance alone.
 */
using UnityEngine;

public class Thinking_Gatherer : Thinking {
	public Thinking_Gatherer() { }
	
	private Moving mMoving;
	private float mRange;
	private ResourceProvider mResourceProvide;
	private Vector3 mResourceLoc;
	private Vector3 mTowerLoc;
	private WalletController mWallet;
	
	public enum eState {
		Gathering,
		MovingToResource,
		Carrying,
		Idle
	}
	
	private eState mState;
	public eState state {
		get {
			return mState;
		}
		set {
			mState = value;
			
			switch(value) {
				case eState.Carrying: {
					mMoving.Move();
					owner.FaceForward();
					break;
				}
				
				case eState.Gathering: {
					mMoving.Stop();
					break;
				}
					
				case eState.MovingToResource: {
					owner.FaceBackward();
					mMoving.Move();
					break;
				}
				
				case eState.Idle: {
					// Idle is never kept; the setter calls itself once with MovingToResource.
					state = eState.MovingToResource;
					break;
				}
			}
		}
	}
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		if(mMoving == null) {
			// The resource and tower positions are read once, on the first Initialize.
			mResourceProvide = ((ControlledPlayer)PlayerIngame.playerControl).mainResource;
			mResourceLoc = mResourceProvide.transform.position;
			mMoving = pOwner.moving;
			mTowerLoc = pOwner.owner.towerMain.transform.position;
			mWallet = pOwner.owner.wallet;
			
			owner.spawning.onSpawn += delegate(Spawning spawning, Vector3 location) {
				state = eState.Idle;
			};
		}

		mRange = ((CharacterData)pData).gatherRange;
		
		enabled = true;
	}
	
	public override void NextTask() {
		switch(mState) {
			case eState.Carrying: {
				// The unit counts as home within 0.1 in x of the tower. It is turned back toward
				// the resource before the cash is added.
				if(Mathf.Abs(mMoving.location.x - mTowerLoc.x) < 0.1f) {
					state = eState.MovingToResource;
					
					mWallet.cash += mResourceProvide.resourceValue;
				}
				break;
			}
			
			case eState.MovingToResource: {
				// StartGather switches to Gathering synchronously, which stops movement and leaves
				// this case, so later ticks don't start the gather again.
				if(Mathf.Abs(mMoving.location.x - mResourceLoc.x) < mRange) {
					mResourceProvide.GatherResource(delegate(ResourceProvider arg1, ResourceProvider.eState arg2) {
						switch(arg2) {
							case ResourceProvider.eState.DoneGather: {
								// After timeToGather seconds the unit faces forward and starts
								// walking home.
								state = eState.Carrying;
								break;
							}
							
							case ResourceProvider.eState.StartGather: {
								state = eState.Gathering;
								break;
							}
						}
					});
				}
				break;
			}
		}
	}
}
