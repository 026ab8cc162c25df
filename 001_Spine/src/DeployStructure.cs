/*
 * A button that toggles tower placement: a release while Idle turns it red and starts a spawn for
 * its tower data, a release while Deploying cancels it, and the spawner's Ended or Cancelled
 * report returns it to Idle. A touch ending over the UI raycast layers also cancels a spawn while
 * deploying.
 */
using UnityEngine;

public class DeployStructure : tkButton {

	public string towerId;

	public enum eState {
		Idle,
		Deploying,
		Disabled,
	};

	TowerData mData;

	tk2dBaseSprite mGraphic;
	eState mState;

	public eState state {
		get {
			return mState;
		}
		// The setter also sets enabled, so Unity calls Update, and with it the touch polling, only
		// in Deploying.
		set {
			mState = value;
			switch (mState) {
				case eState.Idle: {
					enabled = false;
					mGraphic.color = Color.white;
				}break;
				case eState.Deploying: {
					enabled = true;
					mGraphic.color = Color.red;
				}break;
				case eState.Disabled: {
					enabled = false;
					mGraphic.color = Color.gray;
				}break;
			}
		}
	}

	protected override void Awake () {
		base.Awake ();
		mData = GameDatabase.active.GetTowerData (towerId, false);
		// The sprite is fetched before state is assigned, because the state setter writes its
		// color.
		mGraphic = transform.FindChild ("Graphic").GetComponent<tk2dBaseSprite> ();
		state = eState.Idle;
	}

	public override void OnRelase() {
		base.OnRelase();
		switch (mState) {
			case eState.Idle: {
				state = eState.Deploying;
				TowerSpawner.BeginSpawn ( mData, (TowerSpawner.eState stateSpawner) => {
					if ( (stateSpawner == TowerSpawner.eState.Ended ) || 
								(stateSpawner == TowerSpawner.eState.Cancelled) ) {
								state = eState.Idle;
								}
				});
			}break;
			case eState.Deploying: {
				TowerSpawner.CancelSpawn ();
			}break;
		}
	}

	void Update () {
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended) {
    		Ray ray = tk2dUIManager.Instance.UICamera.ScreenPointToRay(Input.touches[0].position);
    		if (Physics.Raycast(ray, Mathf.Infinity, tk2dUIManager.Instance.raycastLayerMask)) {
    			TowerSpawner.CancelSpawn ();
    		}
		}
	}
}
