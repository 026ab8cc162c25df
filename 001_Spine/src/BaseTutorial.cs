/*
 * A tutorial page that advances one shared step counter as its target buttons are clicked and
 * reports to the callback stored by StartTutorial. Start counts the non-null targets and gives
 * each one a handler that removes itself, so each button counts once, in any order. The click that
 * reaches the count calls OnSuccess, which sends Success; a click on any failed button calls
 * OnFailed, which sends Canceled; before StartTutorial runs, no callback is stored and nothing is
 * reported.
 */
using UnityEngine;

public delegate void TutorialStatus(eStatus pStatus);

public interface ITutorial
{
	void StartTutorial(TutorialStatus pStatus);
}

public class BaseTutorial : GUIPage, ITutorial
{
	public tkButton[] mTargetButtons,
					  mFailedButtons;
	
	private int	mStepIndex;
	private int	mStepCount;
	private TutorialStatus mEvent;
	
	
	protected virtual void Start()
	{
		foreach (tkButton btn in mTargetButtons)
		{
			if (btn != null)
			{
				mStepCount++;
				btn.onClick = delegate(tkButton obj){
					obj.onClick = null;
					// The index is read before the increment, so the first click passes 0,
					// whichever target it was.
					OnStepSuccess(mStepIndex);
					mStepIndex++;
					// Reaching the number of assigned targets fires success once; clicks beyond that
					// cannot refire because each handler removes itself.
					if (mTargetButtons != null && mStepIndex >= mStepCount)
					{
						OnSuccess();
					}
				};
			}
		}
		
		foreach (tkButton btn in mFailedButtons)
		{
			if (btn != null)
			{
				btn.onClick = delegate(tkButton obj){
					OnFailed();
				};
			}
		}
	}
	
	public void Succeed()
	{
		OnSuccess();
	}
	
	protected virtual void OnStepSuccess(int pIndex)
	{
		
	}
	
	protected virtual void OnFailed()
	{
		if (mEvent != null)
		{
			mEvent(eStatus.Canceled);
		}
	}
	
	protected virtual void OnSuccess()
	{
		if (mEvent != null)
		{
			mEvent(eStatus.Success);
		}
	}
	
	public virtual void StartTutorial(TutorialStatus pStatus=null)
	{
		mEvent = pStatus;
	}
}
