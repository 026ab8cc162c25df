/*
 * Button whose release calls LottoButton.Skip after the base button handling.
 */
using UnityEngine;

public class Button_LottoSkip : tkButton 
{
	public override void OnRelase ()
	{
		base.OnRelase ();
		LottoButton.Skip();
	}
}
