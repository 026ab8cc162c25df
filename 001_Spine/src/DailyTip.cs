/*
 * Single popup that cycles random game tips: two seconds after spawning it shows a tip, then a new
 * one every ten seconds, each animated out after three. Show reuses a live instance and swaps its
 * hide callback.
 */
using UnityEngine;
using System.Collections;

public class DailyTip : MonoBehaviour
{	
	public tk2dTextMesh mMsg;
	public tkButton mCloseButton;
	System.Action mOnHide;

	public static DailyTip mInstance;
	void Awake()
	{
		mCloseButton.onClick = delegate(tkButton button) {
			Hide();
		};
		Invoke("Change", 2f);
		SoundManager.PlaySFX("whoosh", 0.3f);
	}

	/// <summary>
	/// Runs the hide callback when the object is disabled, which includes its destruction after
	/// Hide.
	/// </summary>
	void OnDisable()
	{
		if(mOnHide != null)
			mOnHide();
	}

	void Change()
	{
		StartCoroutine(AnimateWords(GameDatabase.active.gameTips[Random.Range(0, GameDatabase.active.gameTips.Length)]));
		Invoke("Change", 10f);
	}

	IEnumerator AnimateWords(string pWords)
	{
		mMsg.text = pWords;
		mMsg.Commit();
		animation.Play("DailyTipText_Entrance");
		yield return new WaitForSeconds(3f);
		animation.Play("DailyTipText_Exit");
	}

	public void Hide()
	{
		// Clearing mInstance at once lets Show create a fresh popup while this one plays its exit.
		if(mInstance == this)
			mInstance = null;
		SoundManager.PlaySFX("whoosh", 0.5f);
		animation.Play("DailyTip_Exit");
		Destroy(gameObject, animation["DailyTip_Exit"].length);
	}

	public static DailyTip Show(System.Action pOnHide = null)
	{
		if(mInstance == null)
		{
			DailyTip tip = ((GameObject)Instantiate(Resources.Load("Utilities/Prefabs/DailyTip", typeof(GameObject)))).GetComponent<DailyTip>();
			tip.mOnHide = pOnHide;
			mInstance = tip;
			return tip;
		}
		else
		{
			mInstance.mOnHide = pOnHide;
			return mInstance;
		}
	}
}
