/*
 * Disables its collider against repeated taps, shows GBoostHelper's full page, then loads
 * Mainmenu.
 */
using UnityEngine;

public class LoadMainmenu : tkButton
{
	public override void OnRelase () {
		base.OnRelase ();
		collider.enabled = false;
	
		GBoostHelper.ShowFullpage(null);
		BaseScene.LoadScene("Mainmenu", true);
	}
}
