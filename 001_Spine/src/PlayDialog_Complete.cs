using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Award panel of the complete dialog: the stage's XP award and the points, then pOnDone (may be
/// null) when its clip ends.
/// </summary>
public class PlayDialog_Complete : MonoBehaviour
{
	public tk2dTextMesh mExp;
	public tk2dTextMesh mPoints;

	public void Show(int pExpAward, int pPoints, Action pOnDone)
	{
		gameObject.SetActive(true);
		mExp.text = pExpAward + "XP";
		mExp.Commit();
		mPoints.text = pPoints + string.Empty;
		mPoints.Commit();
		StartCoroutine(WillEnd(pOnDone));
	}

	private IEnumerator WillEnd(Action pOnDone)
	{
		animation.Play();
		yield return new WaitForSeconds(animation.clip.length);
		if (pOnDone != null)
		{
			pOnDone();
		}
	}
}
