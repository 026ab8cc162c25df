/*
 * Closes the play dialog after the base button's own release handling.
 */
using UnityEngine;

public class Button_ClosePlayDialog : tkButton {
	public override void OnRelase ()
	{
		base.OnRelase ();
		PlayDialog.Hide();
	}
}
