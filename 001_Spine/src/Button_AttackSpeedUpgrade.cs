using UnityEngine;

/// <summary>
/// Attack speed upgrade; level field attackSpeedLevel, table attackSpeedUpgrade.
/// </summary>
public class Button_AttackSpeedUpgrade : AttributeUpgrade
{
	protected override void Awake ()
	{
		base.Awake ();
		Init(PlayerData.defaultData.attackSpeedLevel, GameDatabase.active.attackSpeedUpgrade,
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
