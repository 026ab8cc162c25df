/*
 * On release, loads scene2Load through BaseScene, passing hasAvailableAspects along.
 */
using UnityEngine;

public class Button_LoadScene : tkButton 
{
    public string	scene2Load;
	public bool		hasAvailableAspects = false;
	
	public override void OnRelase()
	{
        base.OnRelase();

        BaseScene.LoadScene(scene2Load, hasAvailableAspects);
	}
}
