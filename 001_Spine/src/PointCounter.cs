/*
 * Works out how many points a unit is worth and spawns a PointAnimator when the unit unspawns.
 * Characters use their data's points, towers a quarter of the stage's opponentTower value. Either
 * amount is scaled by the accounting upgrade.
 */
using UnityEngine;

public class PointCounter : MonoBehaviour {
	public PointCounter() { }
	
	private Destructable mOwner;
	private Spawning mSpawning;
	private int mPoints;
	public int points {
		get {
			return mPoints;
		}
	}
	
	private void Start() {
		mOwner = GetComponent<Destructable>();
		
		mSpawning = mOwner.spawning;
		mSpawning.onUnspawn += OnUnspawn;
		
		if(mOwner as Tower == null) {
			mPoints = ((CharacterData)mOwner.data).points;
		} else {
			mPoints = (int)(TowerDefenseGameplay.stageData.opponentTower * .25f);
		}
		
		float bonus = PlayerData.defaultData.GetAccountingUpgrade().value;
		// A non-positive upgrade value falls back to 0.1. Example: 200 points with a bonus of 1.5
		// give 300, and with the fallback give 20.
		if(bonus <= 0) {
			bonus = .1f;
		}
		mPoints = (int)(mPoints * bonus);
	}
	
	private void OnUnspawn(Spawning pSpawning, Vector3 pLocation) {
		enabled = true;
		CreatePointAnimator();
	}
	
	private void OnDestroy() {
		if(mSpawning != null) {
			mSpawning.onUnspawn -= OnUnspawn;
		}
	}
	
	public PointAnimator CreatePointAnimator() {
		// The prefab is loaded from Resources each time. Initialize runs here, before the
		// animator's Start reads the counter.
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/PointAnimator", typeof(GameObject))) as GameObject;
		PointAnimator anim = obj.GetComponent<PointAnimator>();
		anim.Initialize(this);
		
		return anim;
	}
}
