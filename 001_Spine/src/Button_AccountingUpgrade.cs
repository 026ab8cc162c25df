/*
 * Ties the shared research button to the accounting level. The layer name is set before Init so
 * that a maxed level turns it into research_accounting_max.
 */
using UnityEngine;

/// <summary>
/// Accounting research backed by the accountingSkill table.
/// </summary>
public class Button_AccountingUpgrade : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		
		secondLayer = "research_accounting";
		Init(PlayerData.defaultData.accountingLevel, GameDatabase.active.accountingSkill,
					"Accounting",
					"Increase the amount of money you gain when you defeat enemy");
	}
	
	public override void OnUpgrade ()
	{
		PlayerData.defaultData.accountingLevel ++;
		base.OnUpgrade();
	}
	
}
