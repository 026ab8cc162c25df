// Stand-in for 2D Toolkit's tk2dUIItem: a pressable UI item, pressed and released by tk2dUIManager.
using System;
using UnityEngine;

/// <summary>
/// A second Press before release is refused; Release raises the click events, Exit skips them.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp, OnClick, OnRelease;
	public event Action<tk2dUIItem> OnDownUIItem, OnUpUIItem, OnClickUIItem, OnReleaseUIItem;

	private bool mIsPressed;

	public bool IsPressed
	{
		get { return mIsPressed; }
	}

	public bool Press(tk2dUITouch pTouch)
	{
		if (mIsPressed)
			return false;
		mIsPressed = true;
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
		return true;
	}

	public void Release()
	{
		Up(true);
	}

	public void Exit()
	{
		Up(false);
	}

	private void Up(bool pClick)
	{
		if (!mIsPressed)
			return;
		mIsPressed = false;
		if (OnUp != null) OnUp();
		if (OnUpUIItem != null) OnUpUIItem(this);
		if (pClick && OnClick != null) OnClick();
		if (pClick && OnClickUIItem != null) OnClickUIItem(this);
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
	}
}
