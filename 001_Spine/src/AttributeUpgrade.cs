/*
 * Shows and advances a leveled upgrade priced from an UpgradeData table, where entry level+1 holds
 * the cost of the next level. A null table counts as empty, so the button shows MAX.
 */
using UnityEngine;

public class AttributeUpgrade : Button_Upgrade {
	private UpgradeData[] mUpgrades;
	private int mCurrentLevel;
	
	protected void Init(int pInitialLevel, UpgradeData[] pDatas, string pTitle, string pDescription, string pSprite = "") {
		mCurrentLevel = pInitialLevel;
		mUpgrades = pDatas;
		
		if(mUpgrades == null)
			mUpgrades = new UpgradeData[0];
		
		int cost = 0;
		if(mCurrentLevel + 1 < mUpgrades.Length) {
			cost = mUpgrades[mCurrentLevel + 1].expRequired;
		}
		
		UpdateStatus(
			mCurrentLevel,
			mUpgrades.Length,
			cost,
			pTitle, pDescription, pSprite);
	}
	
	public override void OnUpgrade ()
	{
		// Coins are deducted at the current cost before it is replaced by the next one. Subclasses
		// raise their saved level first, so Save stores it.
		base.OnUpgrade();
		
		PlayerData.defaultData.Save();
		
		mCurrentLevel ++;
		int cost = 0;
		if(mCurrentLevel + 1 < mUpgrades.Length) {
			cost = mUpgrades[mCurrentLevel + 1].expRequired;
		}
		
		UpdateStatus(mCurrentLevel, mUpgrades.Length, cost, string.Empty, string.Empty);
	}
}
