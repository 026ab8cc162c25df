/*
 * Lotto button that disables itself at Awake unless "fusion" is unlocked.
 */
using UnityEngine;

public class Button_ShowLottoIfUnlocked : Button_ShowLotto 
{
	protected override void Awake ()
	{
		base.Awake ();
		gameObject.SetActive(GameUtility.IsFeatureUnlocked("fusion"));
	}
}
