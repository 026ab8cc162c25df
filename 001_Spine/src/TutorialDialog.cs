/*
 * A tutorial dialog that shows a title and messages, can place spotlights, and finishes when its
 * targets are clicked or its timer ends. Show loads a prefab by name, fills its fields and starts
 * WillStart, which keeps the target button unclickable and, for a positive delay, the dialog
 * hidden, then plays the fader and calls StartTutorial. Start runs after Show returns, so it sees
 * the fields Show set. mIsStarted tells AddSpotlight whether a new spotlight must start hidden.
 */
using UnityEngine;
using System.Collections;

public class TutorialDialog : BaseTutorial
{
	public 	enum 			eAvatarAlign { Left, Right, Center };
	
	public tk2dTextMesh		mMsg, 
							mTitle;
	
	public	string[] 		mTexts;
						
	public	bool			mAutoDestroy;
	
	public 	Transform 		mSprite;
	public 	Animation		mFader;
	
	
	/// <summary>
	/// It defaults to Right without moving mSprite; only the setter positions the sprite.
	/// </summary>
	private eAvatarAlign	mAlign = eAvatarAlign.Right;
	private float			mRuntime;
	private bool			mIsStarted;
	
	
	public eAvatarAlign alignment
	{
		get { return mAlign; }
		set
		{
			mAlign = value;
			// Each alignment puts the sprite at a fixed local x, such as 0.64 for Right, and keeps
			// y at 0.29.
			switch (value)
			{
			case eAvatarAlign.Right: 	mSprite.localPosition = new Vector3(0.64f, 0.29f, 0); break;
			case eAvatarAlign.Left: 	mSprite.localPosition = new Vector3(-0.87f, 0.29f, 0); break;
			case eAvatarAlign.Center: 	mSprite.localPosition = new Vector3(-0.026f, 0.29f, 0); break;
			}
		}
	}
	
	protected override void Start()
	{
		base.Start();
		
		if (mTexts.Length > 0)
		{
			mMsg.text = mTexts[0];
			mMsg.Commit();
		}
		
		if (mRuntime > 0)
		{
			// Invoke calls the OnSuccess override by name. A zero or negative timer, such as
			// Show's default of -1, schedules nothing.
			Invoke("OnSuccess", mRuntime);
		}
	}
	
	protected override void OnStepSuccess (int pIndex)
	{
		base.OnStepSuccess (pIndex);
		// Show sets a single text, so a step past the texts keeps the message shown.
		if (mMsg != null && pIndex < mTexts.Length)
		{
			mMsg.text = mTexts[pIndex];
			mMsg.Commit();
		}
	}
	
	protected override void OnSuccess()
	{
		base.OnSuccess();
		// Unity's equality treats a destroyed component as null, so a dialog that is already
		// destroyed is not destroyed again.
		if (mAutoDestroy && this != null)
		{
			Destroy(gameObject, 0.1f);
		}
	}
	
	public static TutorialDialog Show(tkButton pTargetButton, string pMsg, string pTitle="",
										TutorialStatus pEvent=null, string pLoadObj="TutorialDialog", bool pAutoDestroy=false, 
										float pTimer=-1, float pDelay=-1)
	{
		TutorialDialog tutDlg = LoadTutorial(pLoadObj).GetComponent<TutorialDialog>();
		tutDlg.mRuntime 	= pTimer;
		tutDlg.mTitle.text 	= pTitle;
		tutDlg.mTitle.Commit();
		// Replaces any texts the prefab had with the single message.
		tutDlg.mTexts 		= new string[]{pMsg};
		
		if (pTargetButton != null)
		{
			tutDlg.mTargetButtons = new tkButton[]{pTargetButton};
		}
		else
		{
			// With no button given, the prefab's first target becomes the button that WillStart
			// keeps unclickable.
			if (tutDlg.mTargetButtons.Length > 0)
			{
				pTargetButton = tutDlg.mTargetButtons[0];
			}
		}
		
		tutDlg.mAutoDestroy = pAutoDestroy;
		// The coroutine runs up to its first yield before Show returns, so for a delay of 0 or
		// less, mIsStarted is already true and spotlights added by the caller show at once.
		tutDlg.StartCoroutine(tutDlg.WillStart(pEvent, pDelay, pTargetButton));
		
		return tutDlg;
	}
	
	IEnumerator WillStart(TutorialStatus pEvent, float pDelay, tkButton pButton)
	{
		if (pButton != null)
		{
			// The collider stays off until the wait ends, so the target cannot be clicked before
			// StartTutorial stores the callback.
			pButton.collider.enabled = false;
		}
		
		if (pDelay > 0)
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			for (int i=0; i<renderers.Length; i++)
			{
				renderers[i].enabled = false;
			}
			
			mIsStarted = false;
			yield return new WaitForSeconds(pDelay);
			
			// The renderers are gathered again so that spotlights added during the delay, which
			// AddSpotlight hid, are shown too.
			renderers = GetComponentsInChildren<Renderer>();
			for (int i=0; i<renderers.Length; i++)
			{
				renderers[i].enabled = true;
			}
			mIsStarted = true;
		}
		else
		{
			mIsStarted = true;
			// Even without a delay, the button stays unclickable for 0.1 seconds.
			yield return new WaitForSeconds(0.1f);
		}
		
		if (pButton != null)
		{
			pButton.collider.enabled = true;
		}
		
		if (mFader != null)
		{
			mFader.Play();
		}
		
		StartTutorial(pEvent);
	}
	
	public FocusEffect AddSpotlight(Vector3 pPosition)
	{
		// The default is a 90-degree rotation about z with no arrow offset.
		return AddSpotlight(pPosition, 90, Vector3.zero);
	}
	
	public FocusEffect AddSpotlight(Vector3 pPosition, Vector3 pAlignment)
	{
		return AddSpotlight(pPosition, 90, pAlignment);
	}
	
	public FocusEffect AddSpotlight(Vector3 pPosition, float pRotation, Vector3 pAlignment)
	{
		// Z is forced to 0, and the spotlight is parented to the dialog, so destroying the dialog
		// removes it too.
		pPosition.z = 0;
		
		FocusEffect focus = FocusEffect.Add(pPosition, pAlignment, new Vector3(0, 0, pRotation), 1.0f);
		focus.transform.parent = transform;
		
		// While a positive delay is still running, or before WillStart starts, the new spotlight
		// is hidden like the rest of the dialog.
		if (!mIsStarted)
		{
			Renderer[] renderers = focus.GetComponentsInChildren<Renderer>();
			for (int i=0; i<renderers.Length; i++)
			{
				renderers[i].enabled = false;
			}
		}
		
		return focus;
	}
	
	public static GameObject LoadTutorial(string pName)
	{
		// A name with no prefab in this Resources folder makes Resources.Load return null, which
		// Instantiate rejects with an exception.
		return Instantiate(Resources.Load("Utilities/Prefabs/Tutorials/"+pName, typeof(GameObject))) as GameObject;
	}
}
