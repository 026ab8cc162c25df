/*
 * Releasing the button loads the Mainmenu scene, passing false to BaseScene.
 */
using UnityEngine;

public class Button_Pause : tkButton 
{
	public override void OnRelase()
	{
		base.OnRelase();
        BaseScene.LoadScene("Mainmenu", false);
	}
}
