/*
 * Castle-defense upgrade using the defenseUpgrade table and the upgrade_durability background. The
 * saved level rises before the base call saves it.
 */
using UnityEngine;

public class Button_DefenseUprade : AttributeUpgrade
{
	protected override void Awake ()
	{
		base.Awake ();
		Init(PlayerData.defaultData.defenseLevel, GameDatabase.active.defenseUpgrade,
					"Defense",
					"Increase castle's armor.", "upgrade_durability");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.defenseLevel ++;
		base.OnUpgrade();
	}
}
