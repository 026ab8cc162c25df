/*
 * Production research button. The saved generationRateLevel is cast to int for Init and is raised
 * before the base call saves it.
 */
using UnityEngine;

public class Button_PrductionSpeedUpgrade : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		secondLayer = "research_speed";
		
		Init((int)PlayerData.defaultData.generationRateLevel, GameDatabase.active.productionSpeed,
					"Production",
					"Increate unit production rate.");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.generationRateLevel ++;
		base.OnUpgrade();
	}
}
