/*
 * Character view that adds level, HP, attack and agility bars, each showing the current value
 * against the value at the maximum upgrade level.
 */
using UnityEngine;

public class CharacterView : BaseCharacterView 
{
	public ProgressbarCountLabel mLevel;
	public ProgressbarCountLabel mHP;
	public ProgressbarCountLabel mAttack;
	public ProgressbarCountLabel mAgility;
	
	public override CharacterItemData characterData {
		get {
			return base.characterData;
		}
		set {
			base.characterData = value;
			// Stats come from level-0 data upgraded to the current and max levels. The name from
			// this data replaces the one the base setter wrote.
			CharacterData baseData = PlayerData.defaultData.GetCharacterDataFromLevel(0, value.characterType, Constant.protagonistType);
			int maxLevel = baseData.GetMaxUpgradeLevel();
			CharacterData currentData = baseData.GetUpgradeData(value.level);
			CharacterData maxData = baseData.GetUpgradeData(maxLevel);
			
			if(mLevel!=null)
			{
				mLevel.SetValue(value.level, maxLevel);
			}
			if(mHP!=null)
			{
				mHP.SetValue(currentData.baseHitpoints, maxData.baseHitpoints);
			}
			if(mAttack!=null)
			{
				mAttack.SetValue(currentData.baseAttack, maxData.baseAttack);
			}
			if(mAgility!=null)
			{
				mAgility.SetValue(currentData.baseMoveSpeed, maxData.baseMoveSpeed);
			}
			if(mName!=null)
			{
				mName.text = baseData.name;
				mName.Commit();
			}
		}
	}
}
