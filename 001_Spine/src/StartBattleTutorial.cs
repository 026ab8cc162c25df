/*
 * Tutorial whose single target is the active map location. Awake turns off map panning and treats
 * closing the play dialog as failure.
 */
using UnityEngine;

public class StartBattleTutorial : TutorialDialog
{
	protected override void Awake()
	{
		base.Awake();
		mTargetButtons = new tkButton[]{MapLocation.active};
		
		MapPanner panner = FindObjectOfType(typeof(MapPanner)) as MapPanner;
		panner.enabled = false;
		
		PlayDialog.mOnClose = delegate() {
			// It is cleared before OnFailed, which loads a new Tutorial1 instance, so any hook
			// that instance sets is not wiped afterward.
			PlayDialog.mOnClose = null;
			OnFailed();
		};
	}
	
	protected override void OnFailed()
	{
		Show();
		base.OnFailed();
	}
	
	protected override void OnSuccess()
	{
		base.OnSuccess();
		mTargetButtons = null;
		if (gameObject != null)
		{
			Destroy(gameObject);
		}
	}
	
	public static void Show()
	{
		LoadTutorial("Tutorial1");
	}
}
