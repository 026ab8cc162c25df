using UnityEngine;

/// <summary>
/// Uses the productionSpeed table, the same table as the production upgrade.
/// </summary>
public class Button_AccountingUpgrade : Button_ResearchUpgrade {
	protected override void Awake ()
	{
		base.Awake ();
		
		secondLayer = "research_accounting";
		Init(PlayerData.defaultData.accountingLevel, GameDatabase.active.productionSpeed,
					"Accounting",
					"Increase the amount of money you gain when you defeat enemy");
	}
	
	public override void OnUpgrade ()
	{
		// Raised before the base call so the save in AttributeUpgrade stores the new level.
		PlayerData.defaultData.accountingLevel ++;
		base.OnUpgrade();
	}
	
}
