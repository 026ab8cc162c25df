/*
 * Pop-up page built from a prefab by Show, which sets the message and the result callback. Either
 * button returns to the page that was current when the pop-up woke and reports OK or CLOSe; the
 * object removes itself 1.1 seconds after it is disabled.
 */
using System;
using UnityEngine;

public class FBNotification : GUIPage {

	public tk2dTextMesh mMsg;

	public tkButton mClose;
	public tkButton mOk;

	public enum eResult
	{
		OK,
		CLOSe
	}

	/// <summary>
	/// Called without a null check by both buttons, so Show needs a non-null callback.
	/// </summary>
	private Action<eResult> mEvent;
	
	private Page mLastActivePage;
	protected override void Awake()
	{
		// Read in Awake, which runs inside Instantiate, so this is the page current before Show
		// created the pop-up.
		mLastActivePage = Page.currentPage;
		base.Awake();

		mClose.onClick = delegate(tkButton obj) {
			if (mLastActivePage != this)
			{
				Page.SetCurrentPage(mLastActivePage);
			}
			mEvent(eResult.CLOSe);
		};

		mOk.onClick = delegate(tkButton obj) {
			if (mLastActivePage != this)
			{
				Page.SetCurrentPage(mLastActivePage);
			}
			mEvent(eResult.OK);
		};
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		Destroy(gameObject, 1.1f);
	}

	public static void Show(string pMsg, Action<eResult> pResult)
	{
		GameObject obj = Instantiate(Resources.Load("Utilities/Prefabs/FBNotification", typeof( GameObject ))) as GameObject;

		FBNotification b = obj.GetComponent<FBNotification>();
		b.mMsg.text = pMsg;
		b.mMsg.Commit();

		b.mEvent = pResult;
	}
}
