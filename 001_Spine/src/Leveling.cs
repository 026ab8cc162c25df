/*
 * Tracks a tower's upgrade level and times its upgrades. LevelUp reports Leveling; a coroutine
 * then waits the current level's buildTime and adds the requested levels. Setting level loads that
 * level's TowerData and reports LevelChanged. IsOk2Level allows a new upgrade only below the
 * maximum and while no upgrade is running.
 */
using UnityEngine;
using System.Collections;

public class Leveling : DestructableComponent {
	public Leveling() { }

	
	public enum eState {
		Idle,
		Leveling,
		LevelChanged
	}
	
	private eState mState;
	public eState status {
		get {
			return mState;
		}
	}
	public System.Action<Leveling, eState> onStateChanged;
	
	private TowerData mTowerData;
	private TowerData mCurrentData;
	public TowerData currentData {
		get {
			return mCurrentData;
		}
	}
	
	public TowerData nextData {
		get {
			return mTowerData.GetUpgradeData(mLevel + 1);
		}
	}
	
	private int mLevel;
	public int level {
		get {
			return mLevel;
		}
		set {
			mLevel = value;
			
			mCurrentData = mTowerData.GetUpgradeData(value);
			
			if(onStateChanged != null) {
				onStateChanged(this, eState.LevelChanged);
			}
		}
	}
	
	private float mElapsed;
	
	public override void Initialize(Destructable pOwner, IData pData) {
		base.Initialize(pOwner, pData);
		
		mTowerData = (TowerData)pData;
		
		enabled = true;
		
		// Goes through the setter, so level 0's data is loaded and LevelChanged fires.
		level = 0;
	}
	
	public void LevelUp(int pAddValue) {
		if(onStateChanged != null) {
			onStateChanged(this, eState.Leveling);
		}
		
		mElapsed = Time.time;
		mState = eState.Leveling;
		
		// The build time comes from the current level's data, read before the level changes.
		StartCoroutine(OnLevelUp(mCurrentData.buildTime, pAddValue));
	}
	
	public float LevelUpElapsed() {
		// Time since the level-up began.
		return Time.time - mElapsed;
	}
	
	private IEnumerator OnLevelUp(float pLevelTime, int pAddValue) {
		yield return new WaitForSeconds(pLevelTime);
		
		// Goes through the setter, so currentData refreshes and LevelChanged fires. The return to
		// Idle sends no notification of its own.
		level += pAddValue;
		mState = eState.Idle;
	}
	
	public bool IsMax() {
		return level >= mTowerData.GetMaxUpgrade();
	}
	
	public bool IsOk2Level() {
		if(!IsMax()) {
			if(mState != eState.Leveling) {
				return true;
			}
		}
		
		return false;
	}
}
