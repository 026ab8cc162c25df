/*
 * Runs the AI opponent, which deploys characters in timed batches and grows more aggressive as its
 * main tower loses hitpoints. Setting aiState swaps in the AIData spawn table for the new stage,
 * clears the per-stage totals and starts spawning at once. StartSpawning queues WillSpawn
 * coroutines for each table entry whose live count is below minSpawn. Each coroutine counts its
 * unit before it waits, then deploys it. An unspawned unit lowers the count and calls
 * StartSpawning again, so the waves refill themselves. OnGameover takes back the counts of spawns
 * that were still waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AIPlayer : PlayerIngame {
	
	/// <summary>
	/// Holds per-stage data for one character: how many were spawned and the earliest time the next
	/// batch may be queued. Because it is a struct, callers copy an entry out, change it and write
	/// it back.
	/// </summary>
	private struct sPlayerSpawnData
	{
		public int totalSpawned;
		public float nextSpawnTime;

        public void IncrementSpawned()
        {
            totalSpawned++;
        }
	}
	
	private AIData mAIData;

	/// <summary>
	/// Holds the active stage's table. It keeps the previous table when the new stage's array is
	/// null or empty.
	/// </summary>
	private AISpawnData[] mSpawningState;
	
	public enum eAIState 
	{
		Preparation,
		Early,
		Mid,
		Critical,
		Nothing,
	}	

	private eAIState mAIState = eAIState.Nothing;
	/// <summary>
	/// Counts the units of each id that are queued or alive. It is not cleared on a stage change,
	/// so living units still count against the new stage's minSpawn.
	/// </summary>
	private Dictionary<string, int> mSpawnCounter = new Dictionary<string, int>(6);
	private Dictionary<string, sPlayerSpawnData> mTotalSpawned = new Dictionary<string, sPlayerSpawnData>(6);
	private List<string> mQueued = new List<string>(6);
	public eAIState aiState
	{
		get { return mAIState;}
		set
		{
			// Setting the current state again does nothing, so repeated hits cannot reset the
			// totals.
			if(mAIState != value)
			{
				mAIState = value;
				switch(value)
				{
				case eAIState.Preparation:
					if(mAIData.preparationAI!=null && mAIData.preparationAI.Length>0)
						mSpawningState = mAIData.preparationAI;
					break;
				case eAIState.Early:
					if(mAIData.earlyAI!=null && mAIData.earlyAI.Length>0)
						mSpawningState = mAIData.earlyAI;
					break;
				case eAIState.Mid:
					if(mAIData.midAI!=null && mAIData.midAI.Length>0)
						mSpawningState = mAIData.midAI;
					break;
				case eAIState.Critical:
					if(mAIData.criticalAI!=null && mAIData.criticalAI.Length>0)
						mSpawningState = mAIData.criticalAI;
					break;
				}

				// Clearing the totals resets spawnLimit and nextSpawnTime for the new stage, and a
				// forced start then queues its first batches immediately.
				mTotalSpawned.Clear();
				if(enabled) { StartSpawning(true); }
			}
		}
	}
	
	protected override void Awake() 
	{
		base.Awake();
		PlayerIngame.mPlayerAI = this;
		// A stage with no AI id falls back to the first entry of the database AI list.
		if(TowerDefenseGameplay.stageData.aiDataID.Length>0) {
			mAIData = TowerDefenseGameplay.stageData.GetAIData();
		}
		else {
			Debug.Log("Warning: NO AI WAS SET FOR "+TowerDefenseGameplay.stageData.id +" and now set to easy1");
			mAIData = GameDatabase.active.aiList[0];
		}
		// Game start moves the state from Nothing to Preparation, which loads preparationAI and
		// begins spawning.
		TowerDefenseGameplay.onGameStart += delegate(){ aiState = eAIState.Preparation; };
		
		mOpponent = (PlayerIngame)FindObjectOfType(typeof(ControlledPlayer));
	}
	
	public override void Initialize(PlayerData pPlayerData, string pCharacterSet)
	{
		base.Initialize (pPlayerData, pCharacterSet);
		towerMain.onAttacked += OnTowerAttacked;
		// The stage thresholds in OnTowerAttacked are fractions of this starting value.
		mTowerMaxHitpoints = towerMain.hitpoints;
		
		towerMain.gameObject.AddComponent<PointCounter>();
	}
	
	private float mTowerMaxHitpoints;
	
	/// <summary>
	/// Example: with 1000 max hitpoints, the state moves Preparation to Early at 850 or less, Early
	/// to Mid at 600 or less, and Mid to Critical at 350 or less. Each hit advances at most one
	/// stage, so a drop from 1000 to 300 reaches only Early until the next hit.
	/// </summary>
	private void OnTowerAttacked(float pHitpoints)
	{
		switch(mAIState)
		{
		case eAIState.Preparation:
			if(pHitpoints <= mTowerMaxHitpoints - (mTowerMaxHitpoints * 0.15f))
				aiState = eAIState.Early;
			break;
		case eAIState.Early:
			if(pHitpoints <= mTowerMaxHitpoints - (mTowerMaxHitpoints * 0.4f))
				aiState = eAIState.Mid;
			break;
		case eAIState.Mid:
			if(pHitpoints <= mTowerMaxHitpoints - (mTowerMaxHitpoints * 0.65f))
				aiState = eAIState.Critical;
			break;
		}
	}
	
	/// <summary>
	/// On first sight of an id, this registers it at zero in both dictionaries. AddToSpawnCount's
	/// indexer relies on that.
	/// </summary>
	private int SpawnCount(string pCharacterID)
	{
		if(mSpawnCounter.ContainsKey(pCharacterID))
			return mSpawnCounter[pCharacterID];
		else {
			mSpawnCounter.Add(pCharacterID, 0);
            mTotalSpawned.Add(pCharacterID, default(sPlayerSpawnData));
			return 0;
		}
	}
	
	private void AddToSpawnCount(string pCharacterID)
	{
		mSpawnCounter[pCharacterID]++;
		
		if(mTotalSpawned.ContainsKey(pCharacterID)) {
			sPlayerSpawnData k = mTotalSpawned[pCharacterID];
			k.IncrementSpawned();
			mTotalSpawned[pCharacterID] = k;
		}
	}
	
	private void ReduceToSpawn(string pCharacterID)
	{
		mSpawnCounter[pCharacterID]--;
	}
	
	private int mTmpcount;
	private float mLastSpawn; 
  float mSpawnTime;
	public void StartSpawning(bool pIsForceTest = false)
	{
		// Unforced calls, such as those made on unspawn, are dropped within one second of the last
		// run.
		if(pIsForceTest || (Time.time-mLastSpawn) > 1)
		{
			mLastSpawn = Time.time;
			
			// This delay offset is added to every spawn time of an entry. It starts at one second;
			// after an entry queues a batch, it becomes a random value between that entry's
			// minSpawn and maxSpawn.
			float min = 1;
			foreach(AISpawnData sd in mSpawningState) {
				mTmpcount = SpawnCount(sd.characterID);
				
				
				// The batch size is always maxSpawn, however far the live count is below minSpawn.
				if(mTmpcount < sd.minSpawn)
				{
					// Total spawn that already been spawn for the specified data
					sPlayerSpawnData k;
					if(!mTotalSpawned.ContainsKey(sd.characterID))
					{
						k = new sPlayerSpawnData();
						mTotalSpawned.Add(sd.characterID, k );
					}
					else k = mTotalSpawned[sd.characterID];
					
					// A spawnLimit of zero or less means the total is not capped.
					if(sd.spawnLimit > 0)
					{
						if(mTotalSpawned[sd.characterID].totalSpawned>=sd.spawnLimit)
							continue;
					}
					
					// Check if this is already passed the next spawn time since the last spawn was not enough to spawn a new character.
					if(mLastSpawn >= k.nextSpawnTime)
					{
						for(int i =0; i<sd.maxSpawn; i++)
						{
							// Example: with rates 2 to 4 and min 1, unit 0 spawns at 1s; if unit 1
							// draws 3, it spawns at 3*1+1 = 4s. When endRate is not above
							// startRate, endRate is used unchanged.
							mSpawnTime = (sd.endRate-sd.startRate>0? UnityEngine.Random.Range(sd.startRate, sd.endRate) : sd.endRate) * i+min;
							StartCoroutine(WillSpawn(sd.characterID, mSpawnTime));
							
							if(mLastSpawn + mSpawnTime > k.nextSpawnTime)
								k.nextSpawnTime = mLastSpawn + mSpawnTime;
						}
						min = UnityEngine.Random.Range(sd.minSpawn, sd.maxSpawn); 
						// The next batch may start a random startRate..endRate gap after this
						// batch's latest unit.
						k.nextSpawnTime = k.nextSpawnTime + UnityEngine.Random.Range(sd.startRate, sd.endRate);
						// WillSpawn has counted its units in the stored entry meanwhile.
						k.totalSpawned = mTotalSpawned[sd.characterID].totalSpawned;
						mTotalSpawned[sd.characterID] = k;
					}
				}
			}
		}
	}

    public override void OnGameover()
    {
        base.OnGameover();
        enabled = false;
        // Disabling the component first makes WillSpawn coroutines started later skip their spawn.
        StopAllCoroutines();
        // The stopped spawns were counted before their wait; they never spawn or unspawn now.
        foreach(string id in mQueued) {
            ReduceToSpawn(id);
            if(mTotalSpawned.ContainsKey(id)) {
                sPlayerSpawnData k = mTotalSpawned[id];
                k.totalSpawned--;
                mTotalSpawned[id] = k;
            }
        }
        mQueued.Clear();
    }
    public override void  Continue()
    {
        base.Continue();
        // Re-enabling must come before the forced start, or WillSpawn would skip every unit.
        enabled = true;
        StartSpawning(true);
    }
	
	Destructable mTmpObj;
	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so the count rises inside the
	/// StartSpawning loop. mQueued lets OnGameover undo waiting units.
	/// </summary>
	IEnumerator 	WillSpawn(string pCharacterId, float pTime)
	{
        if (enabled)
        {
			AddToSpawnCount(pCharacterId);
			mQueued.Add(pCharacterId);
			yield return new WaitForSeconds(pTime);
			// Remove drops one matching id, so several waiting units with the same id each remove
			// their own entry.
			mQueued.Remove(pCharacterId);
			CharacterHandler ch = GetHandler(pCharacterId);
			ch.hasPointCounter = true;
			mTmpObj =  ch.DeployCharacter();
			mTmpObj.spawning.onUnspawn += OnCharacterUnspawn;
        }
        else yield return new WaitForEndOfFrame();
	}
	
	private void OnCharacterUnspawn(Spawning pSpawning, Vector3 pLocation)
	{
		// The handler is unsubscribed so that it runs once per deployed unit. The unforced restart
		// is then subject to the one-second throttle.
		ReduceToSpawn(((CharacterData)pSpawning.owner.data).id);
		pSpawning.onUnspawn -= OnCharacterUnspawn;
		StartSpawning();
	}
	
	 protected override void OnDestroy ()
	 {
		base.OnDestroy ();
		
		PlayerIngame.mPlayerAI = null;
		if(towerMain != null) {
			towerMain.onAttacked -= OnTowerAttacked;
		}
	}
}
