/*
 * Page that switches the colliders of every child tk2dUIItem on or off, including items inactive
 * when Awake collects them. Colliders turn off when the page is disabled and back on when it
 * activates, in both cases only while process is Idle.
 */
using UnityEngine;

public class GUIPage : Page
{
	private tk2dUIItem[] mItems;

	public void SetGUIEnable(bool pValue)
	{
		tk2dUIItem[] array = this.mItems;
		for (int i = 0; i < array.Length; i++)
		{
			tk2dUIItem uIItem = array[i];
			if (uIItem != null)
			{
				uIItem.collider.enabled = pValue;
			}
		}
	}

	protected override void Awake()
	{
		this.mItems = base.GetComponentsInChildren<tk2dUIItem>(true);
		base.Awake();
	}

	protected virtual void OnDisable()
	{
		if (base.process == Page.eProcessType.Idle)
		{
			this.SetGUIEnable(false);
		}
	}

	public override void OnActivate()
	{
		base.OnActivate();
		// mItems is null until Awake has run, so an earlier activation skips the toggle.
		if (this.mItems == null)
		{
			return;
		}
		if (base.process == Page.eProcessType.Idle)
		{
			this.SetGUIEnable(true);
		}
	}
}
