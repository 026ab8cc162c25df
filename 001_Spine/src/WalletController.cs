/*
 * In-match cash wallet with upgrade levels. Initialize loads the level table and sets the max
 * level to Constant.initialWalletLevel plus the player's walletCapacity. It then switches to level
 * 0, which sets the generation rate, upgrade cost and capacity, and fills the cash. Update adds
 * mCashPerTick every 0.1 s until the wallet is full. The cash, capacity and level setters fire
 * their delegates.
 */
using UnityEngine;

public class WalletController:MonoBehaviour {
    public delegate void WalletDelegate(int pValue);
    public WalletDelegate onChangedCapacity;
    public WalletDelegate onChangedCash;
    public WalletDelegate onLevelChanged;

    private WalletLevel[] mWalletLevels;

    private float mCashPerTick;
    private float mUnitEfficiency;
    private PlayerData mData;

    private int mMaxLevel;
    private int mCapacity;
    private int mUpgradeCost;
    private float mCash;
    private int mRefreshRate;
    private float mGenerationRate;
    private int mLevel=-1;

    private float mCooldownRate=5;
    private float mElapsedTime;

    public int maxLevel {
        get {
            return mMaxLevel;
        }
    }

    public WalletLevel[] walletLevels {
        get {
            return mWalletLevels;
        }
    }

    public int capacity {
        get {
            return mCapacity;
        }
        set {
            mCapacity=value;
            // Cash per tick is one tenth of the generation rate, so a rate of 5 gives 0.5 per
            // tick, or 5 per second. mGenerationRate must be set before capacity is assigned.
            mCashPerTick=mGenerationRate*0.1f;
            if(onChangedCapacity!=null) {
                onChangedCapacity(value);
            }
        }
    }

    public float cooldownRate {
        get {
            return mCooldownRate;
        }
    }

    public int upgradeCost {
        get {
            return mUpgradeCost;
        }
    }

    public float cash {
        get {
            return mCash;
        }
        set {
            mCash=value;
            // Cash is clamped to capacity; there is no lower bound.
            if(mCash>mCapacity) {
                mCash=mCapacity;
            }
            if(onChangedCash!=null) {
                onChangedCash((int)mCash);
            }
        }
    }

    public int refreshRate {
        get {
            return mRefreshRate;
        }
    }

    public float generationRate {
        get {
            return mGenerationRate;
        }
    }

    public int level {
        get {
            return mLevel;
        }
        set {
            // Assigning the current level does nothing. mLevel starts at −1, so level=0 in
            // Initialize always runs.
            if(mLevel!=value) {
                mLevel=value;

                WalletLevel walletData=mWalletLevels[value];

                mUnitEfficiency=mData.GetUnitEfficiencyUpgrade().value;
                // For example, a generationTime of 4 with efficiency 0.25 gives a rate of 5.
                mGenerationRate=walletData.generationTime +walletData.generationTime*mUnitEfficiency;

                // A rate of zero disables Update, so no cash is generated.
                if(mGenerationRate!=0)
                    enabled=true;
                else
                    enabled=false;

                // Takes the previous level's upgrade cost out of cash, clamped to the capacity
                // that is still in force. During Initialize the cost is 0 and the capacity is 0,
                // so cash becomes 0 here.
                cash=mCash-mUpgradeCost;
                // nextWalletUpgradeData reads index mLevel + 1, so below the max level the table
                // needs that entry. At the max level, −1 marks that no upgrade is left.
                if(!IsMaxLevel()) {
                    mUpgradeCost=nextWalletUpgradeData.cashAmount;
                }
                else {
                    mUpgradeCost=-1;
                }
                capacity=walletData.maxCash;
                if(onLevelChanged!=null) {
                    onLevelChanged(value);
                }
            }
        }
    }

    public WalletLevel nextWalletUpgradeData {
        get {
            return mWalletLevels[mLevel+1];
        }
    }

    public void Initialize(PlayerData pData) {
        mData=pData;
        // mCapacity is still 0 at this point.
        mCash=mCapacity;
        mRefreshRate=5;

        mElapsedTime=Time.time;

        mWalletLevels=GameDatabase.active.walletCapacityUpgrade;
        mMaxLevel=Constant.initialWalletLevel+pData.walletCapacity;

        level=0;
        // Refills cash to the new capacity after level=0 clamped it to 0. This writes mCash
        // directly, so onChangedCash does not fire.
        mCash=capacity;
    }

    /// <summary>
    /// For example, cash of 9.5 against a cost of 10 returns false.
    /// </summary>
    public bool HasEnoughCash(int pValue) {
        if(mCash-pValue>=0)
            return true;
        return false;
    }

    public bool IsMaxLevel() {
        if(mLevel<mMaxLevel)
            return false;
        return true;
    }

    private void OnGenerateCash() {
        if(mCash<mCapacity) {
            mCash+=mCashPerTick;
            if(mCash>mCapacity)
                mCash=mCapacity;
            // Goes through the setter so that onChangedCash receives the truncated whole amount.
            cash=mCash;
        }
    }

    void Update() {
        // The clock moves in fixed 0.1 s steps with at most one tick per frame, so frames longer
        // than 0.1 s fall behind and catch up over later frames.
        if(Time.time-mElapsedTime>=0.1f) {
            mElapsedTime+=0.1f;
            OnGenerateCash();
        }
    }
}
