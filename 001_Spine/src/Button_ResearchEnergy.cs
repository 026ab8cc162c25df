/*
 * Energy research button priced from energyCapacity. On upgrade it pushes the new level to
 * EnergyManager before the base call saves and reprices.
 */
using UnityEngine;

public class Button_ResearchEnergy : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		secondLayer = "research_energy";
		
		Init(PlayerData.defaultData.energyLevel, 
					GameDatabase.active.energyCapacity,
					"Energy",
					"Increase ENERGY capacity.");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.energyLevel ++;
		EnergyManager.level = PlayerData.defaultData.energyLevel;
		base.OnUpgrade();
	}
}
