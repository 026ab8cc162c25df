/*
 * Attribute upgrade whose Awake and OnUpgrade only defer to the base class.
 */
using UnityEngine;

public class Button_ChargeUpgrade : AttributeUpgrade
{
	protected override void Awake ()
	{
		base.Awake ();
	}
	
	public override void OnUpgrade ()
	{
		base.OnUpgrade();
		
	}
}
