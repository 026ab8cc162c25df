/*
 * Shows a modal dialog page from one of two prefabs chosen by button type. Show instantiates it,
 * sets the title in upper case, the message, the callback and the parent page, and stores it in
 * instance. Awake remembers which page to return to and, 0.1 seconds later, makes the dialog the
 * current page. The Ok button and, where present, the close button pass Ok or Cancel to the
 * callback and then restore the remembered page. Deactivation plays a sound and destroys the
 * dialog two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

public class DialogBox : GUIPage
{
	public enum eButtonType
	{
		Ok,
		Cancel_Ok
	}

	public enum eState
	{
		Cancel,
		Ok
	}

	public tk2dTextMesh mTitle;

	public tk2dTextMesh mMsg;

	public tkButton mClose;

	public tkButton mOk;

	private Action<DialogBox.eState> mEvent;

	/// <summary>
	/// Page to restore on close; a dialog shown over another dialog keeps the first one's page.
	/// </summary>
	public static Page mLastActivePage;

	public static DialogBox instance;

	protected override void Awake()
	{
		// The remembered page is kept only when one exists and the current page is already a
		// dialog; otherwise the current page replaces it.
		if (DialogBox.mLastActivePage == null || !(Page.currentPage is DialogBox))
		{
			DialogBox.mLastActivePage = Page.currentPage;
		}
		base.Awake();
		base.StartCoroutine(this.MakeSureActivePage());
	}

	public override void OnActivate()
	{
		base.OnActivate();
		SoundManager.PlaySFX("whoosh", 0f);
	}

	public override void OnDeactivate()
	{
		base.OnDeactivate();
		SoundManager.PlaySFX("whoosh", 0f);
		UnityEngine.Object.Destroy(base.gameObject, 2f);
	}

	private IEnumerator MakeSureActivePage()
	{
		yield return new WaitForSeconds(0.1f);
		Page.SetCurrentPage(this);
	}

	public static void Show(string pTitle, string pMsg, Action<DialogBox.eState> pEvent = null, DialogBox.eButtonType pType = DialogBox.eButtonType.Ok, Page pParent = null)
	{
		DialogBox dialog;
		if (pType == DialogBox.eButtonType.Ok)
		{
			dialog = (UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/DialogBox", typeof(GameObject))) as GameObject).GetComponent<DialogBox>();
		}
		else
		{
			dialog = (UnityEngine.Object.Instantiate(Resources.Load("Utilities/Prefabs/DialogBoxCancelOk", typeof(GameObject))) as GameObject).GetComponent<DialogBox>();
		}
		dialog.mParent = pParent;
		dialog.mTitle.text = pTitle.ToUpper();
		dialog.mMsg.text = pMsg;
		dialog.mEvent = pEvent;
		DialogBox.instance = dialog;
	}

	private void Start()
	{
		// Show runs right after instantiation and before Start, so the texts committed here are
		// the ones Show assigned.
		this.mTitle.Commit();
		this.mMsg.Commit();
		// mClose is checked for null, so a dialog prefab can leave it unset.
		if (this.mClose != null)
		{
			this.mClose.onClick = delegate(tkButton obj)
			{
				if (this.mEvent != null)
				{
					this.mEvent(DialogBox.eState.Cancel);
				}
				// Never switches back to this dialog itself, and does nothing when no page was
				// remembered.
				if (DialogBox.mLastActivePage != null && DialogBox.mLastActivePage != this)
				{
					Page.SetCurrentPage(DialogBox.mLastActivePage);
				}
			};
		}
		this.mOk.onClick = delegate(tkButton obj)
		{
			if (this.mEvent != null)
			{
				this.mEvent(DialogBox.eState.Ok);
			}
			if (DialogBox.mLastActivePage != null && DialogBox.mLastActivePage != this)
			{
				Page.SetCurrentPage(DialogBox.mLastActivePage);
			}
		};
	}
}
