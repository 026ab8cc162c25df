using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every page; one page is current at a time. A switch runs OnDeactivate on the old page
/// and OnActivate on the new one, which is shown and enabled.
/// </summary>
public class Page : MonoBehaviour
{
	public enum eProcessType
	{
		Idle,
		Disable_Enable,
		De_Activate
	}

	private static Page mCurrentPage;

	/// <summary>
	/// Set on prefabs that are opened by instantiating them (Fader, FBNotification, Lotto...), so
	/// they are current as soon as they wake.
	/// </summary>
	public bool mActivateOnAwake;

	/// <summary>
	/// Page that opened this one.
	/// </summary>
	public Page mParent;

	private eProcessType mProcess;

	public static Page currentPage
	{
		get { return mCurrentPage; }
	}

	/// <summary>
	/// How the page leaves: Idle (the default) and De_Activate hide it; Disable_Enable keeps it
	/// shown under a dialog and only disables this component. GUIPage switches its input only while
	/// Idle.
	/// </summary>
	public eProcessType process
	{
		get { return mProcess; }
		set { mProcess = value; }
	}

	/// <summary>
	/// Null leaves no page current.
	/// </summary>
	public static void SetCurrentPage(Page pPage)
	{
		if (mCurrentPage == pPage)
			return;

		Page lastPage = mCurrentPage;
		mCurrentPage = pPage;
		if (lastPage != null)
		{
			lastPage.OnDeactivate();
			if (lastPage.mProcess == eProcessType.Disable_Enable)
				lastPage.enabled = false;
			else
				lastPage.StartCoroutine(lastPage.WillHide());
		}

		if (pPage != null)
		{
			pPage.gameObject.SetActive(true);
			pPage.enabled = true;
			pPage.OnActivate();
		}
	}

	/// <summary>
	/// Hides at the end of the frame, so the code that switched pages finishes first: OnDisable of
	/// the children comes after it (Button_GotoLocation starts the stage from there).
	/// </summary>
	private IEnumerator WillHide()
	{
		yield return new WaitForEndOfFrame();
		if (mCurrentPage != this)
			gameObject.SetActive(false);
	}

	protected virtual void Awake()
	{
		if (mActivateOnAwake)
			SetCurrentPage(this);
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void OnActivate()
	{
	}

	public virtual void OnDeactivate()
	{
	}
}
