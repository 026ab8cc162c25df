/*
 * Close button whose target page is the scene's Map; it passes the release on only when the holder
 * has a character, and otherwise shows a dialog.
 */
using UnityEngine;

public class Button_EquipClose : Button_SetActivePage 
{
	public ItemHolder mHolder;
	
	protected override void Awake ()
	{
		base.Awake ();
		mPage = FindObjectOfType(typeof(Map)) as Map;
	}
	
	public override void OnRelase ()
	{
		if(mHolder.GetRawMaterials().Length>0)
		{
			base.OnRelase();
		}
		else
		{
			DialogBox.Show("Equip Characters", "Need to set atleast one character to slot to continue!", null);
		}
	}
}
