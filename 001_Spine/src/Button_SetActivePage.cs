/*
 * Releasing the button makes mPage the current page through Page.
 */
using UnityEngine;

public class Button_SetActivePage : tkButton 
{
	public Page	mPage;
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		
		Page.SetCurrentPage(mPage);
	}
}
