/*
 * Wallet-capacity upgrade that keeps its own WalletLevel table, where entry level+1 gives the next
 * cost. After an upgrade it sets the labels directly rather than through UpdateStatus.
 */
using UnityEngine;

public class Button_CapacityUpgrade : Button_Upgrade {
	private int mCurrentLevel;
	private WalletLevel[] mWalletLevels;
	protected override void Awake ()
	{
		base.Awake();
		
		secondLayer = "research_capacity";
		Init(PlayerData.defaultData.walletCapacity, GameDatabase.active.walletCapacityUpgrade,
					"Wallet",
					"Increase wallet capacity.");
	}	
	
	private void Init(int pInitialLevel, WalletLevel[] pWalletUpgrades, string pTitle, string pDescription) {
		mCurrentLevel = pInitialLevel;
		mWalletLevels = pWalletUpgrades;
		
		int cost = 0;
		if(mCurrentLevel + 1 < mWalletLevels.Length)
		{
			cost = mWalletLevels[mCurrentLevel + 1].upgradeCostExp;
		}
		
		UpdateStatus(
			pInitialLevel, 
			mWalletLevels.Length,
			cost,
			pTitle, pDescription, string.Empty);
	}
	
	public override void OnUpgrade ()
	{
		// Coins are taken at the old cost before exp is overwritten below.
		base.OnUpgrade();
		
		PlayerData.defaultData.walletCapacity ++;
		PlayerData.defaultData.Save();
		
		mCurrentLevel ++;
		if(mCurrentLevel + 1 < mWalletLevels.Length) {
			exp = mWalletLevels[mCurrentLevel + 1].upgradeCostExp;	
			// The shown level is mCurrentLevel+1, as in UpdateStatus: level 2 shows Lv 3.
			levelStatus = "Lv " + (mCurrentLevel + 1);
		}
		else
		{
			isMax = true;
		}
		
		ChangeAmbience();
		
	}
}
