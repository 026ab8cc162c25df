/*
 * Work research button priced from unitEfficiencyUpgrade. The research_work layer is set before
 * Init, so a maxed level switches it to its _max sprite.
 */
using UnityEngine;

public class Button_MoneyGenerationUpgrade : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		secondLayer = "research_work";
		
		Init(PlayerData.defaultData.unitEfficiencyLevel, GameDatabase.active.unitEfficiencyUpgrade,
					"Work",
					"Increase money generation rate");
		
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.unitEfficiencyLevel ++;
		base.OnUpgrade();
	}
}
