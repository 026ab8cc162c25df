using UnityEngine;

/// <summary>
/// Scroll list that settles on whole columns. The column nearest the origin is the focused one;
/// each change of it, also while the list moves, is reported through OnSnapValue.
/// </summary>
public class ScrollSnap : ScrollView
{
	private int mFocusColumn;
	
	/// <summary>
	/// Assigning jumps straight to the column without calling OnSnapValue.
	/// </summary>
	public int focusColumn
	{
		get
		{
			return mFocusColumn;
		}
		set
		{
			mFocusColumn = value;
			scrollPosition = new Vector3(-value * contentLength, 0, 0);
		}
	}
	
	/// <summary>
	/// Called after focusColumn has changed to pNewValue.
	/// </summary>
	protected virtual void OnSnapValue(int pNewValue)
	{
	}
	
	protected override void Update()
	{
		base.Update();
		int column = Mathf.Clamp(Mathf.RoundToInt(-scrollPosition.x / contentLength), 0, itemsObjec.Count - 1);
		if(column != mFocusColumn)
		{
			mFocusColumn = column;
			OnSnapValue(column);
		}
		// Once a glide has slowed down, eases onto the focused column.
		if(!mIsPush && Mathf.Abs(acceleration.x) < 1)
		{
			acceleration = Vector3.zero;
			scrollPosition = Vector3.Lerp(scrollPosition, new Vector3(-column * contentLength, 0, 0), 0.3f);
		}
	}
}
