using UnityEngine;

/// <summary>
/// Returns to the equip page once "equip" is unlocked, otherwise to the map.
/// </summary>
public class Button_LottoClose : Button_SetActivePage 
{
	protected override void Awake ()
	{
		base.Awake ();
		
		if(GameUtility.IsFeatureUnlocked("equip"))
		{
			mPage = (FindObjectOfType(typeof(EquipPage)) as EquipPage);
		}
		else
		{
			mPage = (FindObjectOfType(typeof(Map)) as Map);
		}
	}
	
	public override void OnRelase ()
	{
		// Ignored while a draw is in progress.
		if(!LottoButton.isProcessing)
		{
			// Equip may be unlocked after Awake (by the tutorial) or have no page yet: shown on demand.
			if(GameUtility.IsFeatureUnlocked("equip"))
			{
				EquipPage.Show();
			}
			else
			{
				base.OnRelase ();
			}
		}
	}
}
