using UnityEngine;

/// <summary>
/// Reads its levels from attackRangeUpgrade, the same table as the range button.
/// </summary>
public class Button_AttackSpeedUpgrade : AttributeUpgrade
{
	protected override void Awake ()
	{
		base.Awake ();
		Init(PlayerData.defaultData.attackSpeedLevel, GameDatabase.active.attackRangeUpgrade,
					"Attack Speed",
					"Increase the attack speed.", "upgrade_charge");
	}
	
	public override void OnUpgrade ()
	{
		// Raised before the base call saves, so the new level is persisted.
		PlayerData.defaultData.attackSpeedLevel ++;
		base.OnUpgrade();
	}
}
