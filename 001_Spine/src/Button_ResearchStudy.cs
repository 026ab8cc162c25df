/*
 * Study research button priced from studyingSkill. The level rises before the base call saves it
 * and computes the next cost.
 */
using UnityEngine;

public class Button_ResearchStudy : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		
		secondLayer = "research_study";
		Init(PlayerData.defaultData.studyingLevel, GameDatabase.active.studyingSkill,
					"Study",
					"Increase the amount of XP you gain when you clear a stage.");
		
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.studyingLevel ++;
		base.OnUpgrade();
	}
}
