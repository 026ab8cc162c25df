/*
 * One upgrade column per character. Assigning data loads the stored upgrade count, avatar and
 * title, then prices and labels the next level through _OnUpgrade. Upgrading deducts coins via the
 * base class, advances the local level and refreshes the labels, and only then records the upgrade
 * in PlayerData and saves.
 */
using UnityEngine;

public class Button_CharacterUpgrade : Button_Upgrade {
	private CharacterData mData;
	public CharacterData data {
		get {
			return mData;
		}
		
		set {
			mData = value;
			mDescription = value.description;
			mUpgrades = mData.upgrades;
			mCurrentLevel = PlayerData.defaultData.GetCharacterUpgradeCount(Constant.protagonistType, mData.id);
			// Levels run from 0 to GetMaxUpgradeLevel(), so there is one more level than upgrades.
			mMaxLevel = mData.GetMaxUpgradeLevel() + 1;
			
			// The title and label setters find their children through the transform cached in
			// Awake, so Awake must already have run.
			title = mData.name;
			
			LoadImage();
			
			_OnUpgrade();
			
			// A newly unlocked character gets a NewLabel badge once. Removing its id keeps it from
			// being added again.
			if(TowerDefenseGameplay.unlockedCharacters.Contains(value.id)) {
				
				GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/NewLabel", typeof(GameObject))) as GameObject;
				obj.transform.parent = transform;
				obj.transform.localPosition = new Vector3(0.3f,0.22f,-0.35f);
				TowerDefenseGameplay.unlockedCharacters.Remove(value.id);
			
			}
		}
	}
	
	private CharacterUpgrade[] mUpgrades;
	
	private int mCurrentLevel;
	private int mMaxLevel;
	
	private int requiredCoins = 0;
	private int requiredCash = 0;
	
	public Button_CharacterUpgrade() {
	}
	
	private void LoadImage()
	{
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/CharacterDisplay", typeof(GameObject))) as GameObject;
		Transform objTransform = obj.transform;
		
		objTransform.parent = transform;
		objTransform.localPosition = new Vector3(-0.1260752f, 0.0337249f, -0.015f);
		objTransform.renderer.material.mainTexture = GameUtility.LoadUpdate("Characters/Avatars/" + mData.id, typeof(Texture)) as Texture;
	}
	
	private bool mIsMaxLevel;
	
	public override void OnUpgrade ()
	{
		base.OnUpgrade();
		
		mCurrentLevel ++;
		
		_OnUpgrade();
		PlayerData.defaultData.UpgradeCharacter(Constant.protagonistType, mData.id);
		PlayerData.defaultData.Save();
	}
	
	private void _OnUpgrade()
	{
		int cost = 0;
		// Level n takes its stats from upgrades[n-1], so the next level costs upgrades[level].
		if(mCurrentLevel + 1 < mMaxLevel) {
			cost = mUpgrades[mCurrentLevel].requiredExperience;
		}
		
		// If GetMaxUpgradeLevel is 3, mMaxLevel is 4: level 0 costs upgrades[0] and shows Lv 1,
		// while level 3 shows MAX.
		UpdateStatus(
			mCurrentLevel, mMaxLevel,
			cost);
		
		ChangeAmbience();
	}
}
