/*
 * Shows the end-of-level dialog, built from the HD or standard prefab by ShowIfNeeded when the
 * static showDialog flag is set. If userBeat names someone, it waits for the page animation, shows
 * the beat dialog, and on Done or Seen shows the completion panel, then the confirm dialog.
 * Otherwise the confirm dialog and the completion panel start together. Disabling clears
 * showDialog and destroys the object a second later, and OnDestroy resets the statics, returns to
 * Map and runs the stored end callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CompleteDialog : PlayDialog {
	public static bool showDialog;
	public new tkButton mShareButton;
	public PlayDialog_Complete mCompleteObject;
	public PlayDialog_Beat mBeatDialog;
	
	public static string userBeat = string.Empty;
	public static int userScore;
	public static int lastLevel ;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		mShareButton.onClick = delegate(tkButton obj) {
			Page.SetCurrentPage(null);
		};
	}
	
	private static Action mOnEnd;
	protected override void SetStage (int pStageNum)
	{
		base.SetStage (pStageNum);
		if(userBeat.Length>0) {
			StartCoroutine(ShowBeat());
		}
		else {
			 StartCoroutine(ShowConfirmDialog());
            mCompleteObject.Show(mStageData.expAward, mProgress.points, null);
		}
	}
	
	protected override  void OnDisable() {
		base.OnDisable();
		showDialog = false;
		Destroy(gameObject,1);
		
	}
	
	IEnumerator ShowBeat() {
		yield return new WaitForSeconds(animation.clip.length);
		
		mBeatDialog.Show(userBeat, userScore, GameDatabase.active.stageList[lastLevel].id, delegate(PlayDialog_Beat.eStatus obj) {
            if (obj == PlayDialog_Beat.eStatus.Done || obj == PlayDialog_Beat.eStatus.Seen)
            {
                mCompleteObject.Show(mStageData.expAward, mProgress.points, delegate()
                {
                    StartCoroutine(ShowConfirmDialog());
                });
		}
		});
		
		yield return new WaitForEndOfFrame();
		
		
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		userBeat = string.Empty;
		lastLevel = 0;
		Page.SetCurrentPage(FindObjectOfType(typeof(Map)) as Map);
		if(mOnEnd != null)
			mOnEnd();
	}
	
	public static void ShowIfNeeded(Action pOnEnd)
	{
		if(showDialog)
		{
			GameObject o = Instantiate(Resources.Load("Utilities/Prefabs/CompleteDialog"+(GameUtility.isHD() ? "HD" : string.Empty), typeof(GameObject))) as GameObject;
			CompleteDialog m = o.GetComponent<CompleteDialog>();
			m.SetStage(lastLevel);
			
			// mOnEnd is static so that OnDestroy can reach it; a later ShowIfNeeded call replaces
			// it.
			mOnEnd = pOnEnd;
			Page.SetCurrentPage(m);
		}
		else if(pOnEnd != null)
			pOnEnd();
	}
}
