/*
 * Store that opens a daily tip. Closing the tip hides the store and returns to the map, or to the
 * lose screen when there is no map.
 */
using System;

public class Store_WithTip : Store {
	protected override void OnShow ()
	{
		base.OnShow();
		
		DailyTip.Show(new Action(()=>{
			Store.Hide();
			
			if (Map.instance != null)
				Page.SetCurrentPage(Map.instance);
			else
				Page.SetCurrentPage(LevelEnderLose.mInstance);
		}));
	}
}
