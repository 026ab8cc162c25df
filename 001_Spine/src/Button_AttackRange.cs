/*
 * Attack-range upgrade that reads its saved level and table in Awake, and raises the saved level
 * before the base call saves and reprices it.
 */
using System;
using UnityEngine;

public class Button_AttackRange : AttributeUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		Init(PlayerData.defaultData.attackRangeLevel, GameDatabase.active.attackRangeUpgrade,
					"Attack Range",
					"Attack range will be longer", "upgrade_range");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.attackRangeLevel ++;
		base.OnUpgrade();
	}
}
