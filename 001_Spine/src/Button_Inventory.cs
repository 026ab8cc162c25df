/*
 * Visible only once "lotto" is unlocked; opens the equip page if "equip" is unlocked, otherwise
 * the lotto page.
 */
using UnityEngine;

public class Button_Inventory : tkButton 
{
	protected override void Awake ()
	{
		base.Awake ();
		gameObject.SetActive(GameUtility.IsFeatureUnlocked("lotto"));
	}
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		if(GameUtility.IsFeatureUnlocked("equip"))
		{
			EquipPage.Show();
		}
		else
		{
			LottoPage.Show();
		}
	}
}
