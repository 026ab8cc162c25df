/*
 * Holds one side of a tower defense match: its player data, character set, main tower, wallet and
 * one CharacterHandler per character type. Initialize loads the data and places the main tower;
 * when the main tower unspawns, the opponent is declared the winner. GetHandler creates handlers
 * when first asked for a character type. OnGameover and Continue pass on to the towers and
 * handlers. SearchVulnerable scans the opponent's active characters and towers for targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerIngame:MonoBehaviour {
	/// <summary>
	/// CharacterHandler compares its owner with these to tell the player's side from the AI's.
	/// </summary>
	protected static PlayerIngame mPlayerControl;
	protected static PlayerIngame mPlayerAI;
	
	private string mPlayerID;
	private PlayerData mData;
	protected WalletController mWallet;
	private string mCharacterSet;
	
	private Dictionary<string, CharacterHandler> mCharacterHandler=new Dictionary<string, CharacterHandler>();
	private Tower mTower;
	private List<Tower> mTowers=new List<Tower>(5);
	
	protected PlayerIngame mOpponent;
	/// <summary>
	/// Every GetHandler(string) call reuses this item, setting its characterType first.
	/// </summary>
	private CharacterItemData mCharItem=new CharacterItemData(string.Empty,0,0);
	private List<Destructable> mEnemyList=new List<Destructable>(5);
	private Destructable[] mTmpDes=new Destructable[1];
	/// <summary>
	/// Cached on the first SearchVulnerable call. The ValueCollection is a live view of the
	/// opponent's dictionary, and the list is the opponent's own, so later handlers and towers are
	/// still found.
	/// </summary>
	private Dictionary<string, CharacterHandler>.ValueCollection mHandlers;
	private List<Tower> mOpponentTowers;
	
	public delegate bool SearchVulnerableDelegate(Destructable pCurrent);

	public static PlayerIngame playerControl {
		get {
			return mPlayerControl; 
        }
	}
	public static PlayerIngame playerAI {
		get {
			return mPlayerAI;
		}
	}
	public string playerID {
		get {
			return mPlayerID;
		}
	}
	public PlayerData data {
		get {
			return mData;
        }
    }

    public Dictionary<string, CharacterHandler> characterHandler {
		get {
			return mCharacterHandler;
        }
    }

    /// <summary>
    /// The wallet is created and initialized with this player's data on first access.
    /// </summary>
    public WalletController wallet {
        get {
            if(mWallet==null) {
                mWallet=gameObject.AddComponent<WalletController>();
                mWallet.Initialize(data);
            }
			return mWallet;
		}
	}
	public string characterSet{
		get {
			return mCharacterSet;
		}	
	}
	public Tower towerMain {
		get {
			return mTower;
		}
	}
	public List<Tower> towers {
		get {
			return mTowers;
		}
	}	
	public PlayerIngame opponent {
		get {
			return mOpponent;
        }
    }

    protected virtual void Awake() {
    }
    /// <summary>
    /// After this, mCharacterHandler is null, so GetHandler and the game-over and continue loops
    /// can no longer run.
    /// </summary>
    protected virtual void OnDestroy() {
        mCharacterHandler.Clear();
        mCharacterHandler=null;
    }

	public void Initialize(string pID, string pCharacterSet) {
		Initialize(PlayerData.Load(pID),pCharacterSet);
    }

	public virtual void Initialize(PlayerData pPlayerData, string pCharacterSet) {
        
        mData =pPlayerData;
		mCharacterSet=pCharacterSet;
        mPlayerID=pPlayerData.id;

		// A player counts as the opponent when its character set equals Constant.enemyType.
		bool isOpponent=pCharacterSet==Constant.enemyType?true:false;

		Vector3 towerPosition=Tower.referencePosition;
		string towerType;
        if(isOpponent) {
            // A distance of zero or less is written back as 6, which moves the tower below.
            if(TowerDefenseGameplay.stageData.towerDistance<=0) {
                StageData sd=TowerDefenseGameplay.stageData;
                sd.towerDistance=6f;
                TowerDefenseGameplay.mStageData=sd;
            }
        }
		if(isOpponent) {
			// The opponent's tower sits left of the reference point; with a reference x of 0 and a
			// distance of 6, it ends up at x −6.
			towerPosition.x-=TowerDefenseGameplay.stageData.towerDistance;
			towerType=TowerDefenseGameplay.stageData.opponentTowerType;
			// An empty opponent tower type falls back to Constant.mainOpponentTower.
			if(towerType==null||towerType.Length==0) {
				towerType=Constant.mainOpponentTower;
			}
		}
		else {
			towerType=Constant.protagonistTower;
		}

		TowerData towerData=GameDatabase.active.GetTowerData(towerType,isOpponent);
		mTower=Tower.SetupTower(this,towerPosition,towerData).GetComponent<Tower>();
		// A positive opponentTower value for the stage sets the tower's hitpoints before
		// Initialize is called.
		if(isOpponent&&TowerDefenseGameplay.stageData.opponentTower>0) {
			mTower.hitpoints=TowerDefenseGameplay.stageData.opponentTower;
		}
		mTower.Initialize(this,towerData);

        // When this player's main tower unspawns, Gameover is called with the opponent first and
        // this player second.
        mTower.spawning.onUnspawn+=(pSpawning,pLocation) => {
			TowerDefenseGameplay.Gameover(opponent, this);
        };
    }

    public CharacterHandler GetHandler(string pCharacterID) {
        mCharItem.characterType=pCharacterID;
        return GetHandler(mCharItem);
    }

    public CharacterHandler GetHandler(CharacterItemData pCharacterItem) {
        // There is one handler per characterType. A later item of the same type gets the existing
        // handler, which keeps the first item's level.
        if(!mCharacterHandler.ContainsKey(pCharacterItem.characterType)) {
            CharacterHandler handler=gameObject.AddComponent<CharacterHandler>();
            handler.characterItem=pCharacterItem;
			handler.owner=this;
            mCharacterHandler.Add(pCharacterItem.characterType,handler);
        }
		
        return mCharacterHandler[pCharacterItem.characterType];
    }

    public virtual void OnGameover() {
		foreach(Tower tower in towers) {
			tower.OnGameover();
		}

        foreach(CharacterHandler handler in mCharacterHandler.Values) {
            handler.OnGameover();
        }
    }

    public virtual void Continue() {
		foreach(Tower tower in mTowers) {
			tower.OnContinue();
		}

        foreach(CharacterHandler handler in mCharacterHandler.Values) {
            handler.OnContinue();
        }
    }

    /// <summary>
    /// Returns the first match as a shared one-element array that is overwritten by the next call,
    /// or null when nothing matches. With multiple targets it returns a fresh array, empty if
    /// nothing matches. Characters are checked before towers; without a comparer every one matches.
    /// </summary>
    public Destructable[] SearchVulnerable(bool pMultipleTargets,SearchVulnerableDelegate pComparer=null) {
		// The references are cached on first use, so opponent must already be set by then.
		if(mHandlers==null) {
			mHandlers=opponent.characterHandler.Values;
			mOpponentTowers=opponent.towers;
		}

		if(!pMultipleTargets) {
			foreach(CharacterHandler handler in mHandlers) {
				// Any exception thrown while scanning one handler, including one from the
				// comparer, is swallowed and the scan moves on to the next handler. The tower loop
				// has no such guard.
				try {
					foreach(Destructable d in handler.activeCharacters) {
						if(pComparer==null||pComparer(d)) {
							mTmpDes[0]=d;
							return mTmpDes;
						}
					}
				}
				catch(Exception) {}
			}
			
			foreach(Tower tower in mOpponentTowers) {
				if(pComparer==null||pComparer(tower)) {
					mTmpDes[0]=tower;
					return mTmpDes;
				}
			}
			
			return null;
		}

        // mEnemyList is reused across calls; ToArray gives the caller its own array.
        mEnemyList.Clear();
		
        foreach(CharacterHandler handler in mHandlers) {
			try {
				foreach(Destructable d in handler.activeCharacters) {
					if(pComparer==null||pComparer(d))
						mEnemyList.Add(d);
				}
			}
			catch(Exception) {}
        }

		foreach(Tower tower in mOpponentTowers) {
			if(pComparer==null||pComparer(tower))
				mEnemyList.Add(tower);
		}

        return mEnemyList.ToArray();
    }
}
