/*
 * Upgrade button that, on release, asks the scene's UpgradesScrollView (found once in Awake) to
 * upgrade its focused column.
 */
using UnityEngine;

public class StoreUpgrade : tkButton {
	UpgradesScrollView mScroller;
	protected override void Awake ()
	{
		base.Awake ();
		mScroller = (UpgradesScrollView) FindObjectOfType(typeof(UpgradesScrollView));
	}
	
	public override void OnRelase ()
	{
		base.OnRelase ();
		
		mScroller.OnPressUpgrade();
	}
}
