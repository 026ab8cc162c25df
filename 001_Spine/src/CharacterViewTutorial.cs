/*
 * A tutorial dialog that succeeds when a character view reports a set item. StartTutorial, run
 * when WillStart ends, hooks the view's mOnSetItem, and OnSuccess unhooks it.
 */
using UnityEngine;

public class CharacterViewTutorial : TutorialDialog
{
	BaseCharacterView mView;
	
	public override void StartTutorial(TutorialStatus pStatus)
	{
		base.StartTutorial(pStatus);
		mView.mOnSetItem = delegate(BaseCharacterView obj) {
			OnSuccess();
		};
	}
	
	protected override void OnSuccess()
	{
		base.OnSuccess();
		mView.mOnSetItem = null;
	}
	
	#region static
	
	public static CharacterViewTutorial Show(BaseCharacterView pView, string pMsg, string pTitle, Vector3[] pArrows, TutorialStatus pEvent=null, bool pAutoDestroy=false, float pDelay=0.0f)
	{
		// Timer 0 schedules no automatic success, and a delay of 0.0 skips the hidden wait, so the
		// spotlights show at once.
		CharacterViewTutorial dialog = TutorialDialog.Show(null, pMsg, pTitle, pEvent, "CharacterViewTutorial", pAutoDestroy, 0, pDelay) as CharacterViewTutorial;
		// WillStart always yields before it calls StartTutorial, so mView is set before it is
		// used.
		dialog.mView = pView;
		
		if (pArrows != null && pArrows.Length > 0)
		{
			for (int i=0; i<pArrows.Length; i++)
			{
				dialog.AddSpotlight(pArrows[i]);
			}
		}
		
		return dialog;
	}
	#endregion
}
