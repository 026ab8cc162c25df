using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base button over the tk2dUIItem on its object: a press calls OnPush, a click calls OnRelase.
/// </summary>
public class tkButton : MonoBehaviour
{
	/// <summary>
	/// Raised by the base OnRelase, so an override that skips base.OnRelase raises nothing.
	/// </summary>
	public Action<tkButton> onClick;

	private tk2dUIItem mUIItem;
	private tk2dBaseSprite mSpriteHandler;
	private IEnumerator mBlink;
	private Color mColor;

	/// <summary>
	/// A disabled item is never pressed.
	/// </summary>
	public bool isEnable
	{
		get { return mUIItem.enabled; }
		set { mUIItem.enabled = value; }
	}

	/// <summary>
	/// The first tk2d sprite on the button or under it.
	/// </summary>
	public tk2dBaseSprite spriteHandler
	{
		get { return mSpriteHandler; }
	}

	protected virtual void Awake()
	{
		mUIItem = GetComponent<tk2dUIItem>();
		mSpriteHandler = GetComponentInChildren<tk2dBaseSprite>();
		mUIItem.OnDown += OnPush;
		mUIItem.OnClick += OnRelase;
	}

	protected virtual void OnDestroy()
	{
		mUIItem.OnDown -= OnPush;
		mUIItem.OnClick -= OnRelase;
	}

	public virtual void OnPush()
	{
	}

	public virtual void OnRelase()
	{
		if (onClick != null)
		{
			onClick(this);
		}
	}

	/// <summary>
	/// Flashes spriteHandler to pColor and back pCount times, each flash lasting pTime seconds.
	/// </summary>
	protected void BlinkHighlight(Color pColor, float pTime, int pCount)
	{
		BlinkStop();
		mColor = mSpriteHandler.color;
		mBlink = Blinking(pColor, pTime, pCount);
		StartCoroutine(mBlink);
	}

	protected void BlinkStop()
	{
		if (mBlink != null)
		{
			StopCoroutine(mBlink);
			mBlink = null;
			mSpriteHandler.color = mColor;
		}
	}

	protected bool IsBlinking()
	{
		return mBlink != null;
	}

	private IEnumerator Blinking(Color pColor, float pTime, int pCount)
	{
		for (int i = 0; i < pCount; i++)
		{
			mSpriteHandler.color = pColor;
			yield return new WaitForSeconds(pTime * 0.5f);
			mSpriteHandler.color = mColor;
			yield return new WaitForSeconds(pTime * 0.5f);
		}
		mBlink = null;
	}
}
