/*
 * Tutorial dialog with spotlights on a start point and a target point and an arrow that slides
 * between them every 2 s. It succeeds when the given view receives character data through
 * mOnSetItem, or when an item is added to the holder at least 1 s after StartTutorial.
 */
using UnityEngine;
using System.Collections;

public class HolderTutorial : TutorialDialog
{
	private ItemHolder mSlotHolder;
	private float mElapsed;
	private BaseCharacterView mView;
	
	public override void StartTutorial (TutorialStatus pStatus)
	{
		base.StartTutorial (pStatus);
		
		mElapsed = Time.time;
		
		if(mView!=null)
		{
			mView.mOnSetItem = delegate (BaseCharacterView obj) {
				OnSuccess();
			};
		}
		else
		{
			mSlotHolder.onAddItem += OnAddItem;
		}
	}
	
	protected override void OnSuccess ()
	{
		base.OnSuccess ();
		if(mView!=null)
		{
			mView.mOnSetItem = null;
		}
	}
	
	private void OnAddItem(MaterialSlot pSlot)
	{
		// Adds in the first second are ignored; unsubscribing first makes success fire once.
		if(Time.time-mElapsed>1.0f)
		{
			mSlotHolder.onAddItem -= OnAddItem;
			OnSuccess();
		}
	}
	
	public static new TutorialDialog Show(Vector3 pAlignment, BaseCharacterView pView, Vector3 pStartPos, Vector3 pTargetPos, string pMsg, string pTitle, TutorialStatus pEvent, float pDelay = -1)
	{
		// The view overload builds the holder overload with no holder, then sets mView.
		HolderTutorial tutorial = (HolderTutorial)HolderTutorial.Show(pAlignment,(ItemHolder)null,pStartPos,pTargetPos,pMsg, pTitle ,pEvent,pDelay);
		tutorial.mView = pView;
		
		return tutorial;
	}
	
	public static new TutorialDialog Show(Vector3 pAlignment, ItemHolder pHolder, Vector3 pStartPos, Vector3 pTargetPos, string pMsg, string pTitle, TutorialStatus pEvent, float pDelay = -1)
	{
		HolderTutorial tutorial = (HolderTutorial)TutorialDialog.Show(null,pMsg,pTitle,pEvent, "HolderTutorial",true,-1,pDelay);
		tutorial.transform.position += pAlignment;
		tutorial.mSlotHolder = pHolder;
		// The target spotlight's arrow is hidden, and its position becomes the moving arrow's
		// destination.
		FocusEffect effect = tutorial.AddSpotlight(pTargetPos,-90f,new Vector3(0.5f,0,0));
		effect.mArrow.gameObject.SetActive(false);
		pTargetPos = effect.mArrow.position;
		
		effect = tutorial.AddSpotlight(pStartPos,-90,new Vector3(0.5f,0,0));
		pStartPos.y+=0.4f;
		// The arrow's own animation is stopped so that MoveArrow alone moves it.
		effect.mArrow.GetComponentInChildren<Animation>().Stop();
		
		tutorial.StartCoroutine(tutorial.MoveArrow(effect.mArrow,
			pTargetPos));
		
		return tutorial;
	}
	
	IEnumerator MoveArrow(Transform pTransform, Vector3 pToPosition)
	{
		Vector3 startPos = pTransform.position;
		
		// Loops until the arrow is destroyed; each pass restarts from the start position and
		// reaches halfway after 1 s.
		while(pTransform!=null)
		{
			float elapsed = Time.time;
			float time = 0;
			do {
				time = (Time.time - elapsed)/2.0f;
				pTransform.position = Vector3.Lerp(startPos,
					pToPosition,
					time);
				yield return new WaitForEndOfFrame();
			} while(pTransform!=null && time < 1.0f);
		}
	}
}
