/*
 * Upgrade page that shows a daily tip on activation; closing the tip clears the current page.
 */
using System;
using UnityEngine;

public class UpgradePage : GUIPage {
	public override void OnActivate ()
	{
		base.OnActivate ();
		
		DailyTip.Show(new Action(()=> {
			Page.SetCurrentPage(null);
		}));
	}
}
