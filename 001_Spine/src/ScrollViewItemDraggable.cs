using UnityEngine;

/// <summary>
/// Scroll list whose items can be dragged out: a press held still on an item for mHoldTime takes
/// it out of the list (Drag), it follows the finger, and lifting the finger sets ReleaseItem. What
/// happens to a released item is left to the subclass. Dragging works even with enableScroll off.
/// </summary>
public class ScrollViewItemDraggable : ScrollView
{
	public enum eState
	{
		Idle,
		Drag,
		ReleaseItem
	}
	
	/// <summary>
	/// Seconds a press must stay on an item before the drag starts.
	/// </summary>
	public float mHoldTime = 0.5f;
	protected eState mStateDraggable;
	protected Transform mDragItem;
	private Transform mPressItem;
	private Vector2 mPressPos;
	private float mPressTime;
	
	public virtual eState stateDraggable
	{
		get
		{
			return mStateDraggable;
		}
		set
		{
			mStateDraggable = value;
		}
	}
	
	protected override void Update()
	{
		if(mStateDraggable == eState.Drag)
		{
			// No touch left counts as lifting the finger.
			if(Input.touchCount == 0 || Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
			{
				stateDraggable = eState.ReleaseItem;
			}
			else
			{
				Vector3 pos = mCam.ScreenToWorldPoint(Input.touches[0].position);
				pos.z = mDragItem.position.z;
				mDragItem.position = pos;
			}
			return;
		}
		base.Update();
		if(Input.touchCount == 0)
		{
			return;
		}
		Touch touch = Input.touches[0];
		if(touch.phase == TouchPhase.Began)
		{
			mPressItem = null;
			RaycastHit hit;
			if(Physics.Raycast(mCam.ScreenPointToRay(touch.position), out hit, float.PositiveInfinity, tk2dUIManager.Instance.raycastLayerMask) && itemsObjec.Contains(hit.transform))
			{
				mPressItem = hit.transform;
				mPressPos = touch.position;
				mPressTime = Time.time;
			}
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			mPressItem = null;
		}
		else if(mPressItem != null)
		{
			// A finger moving 3% of the screen width is scrolling, not holding.
			if(Vector2.Distance(touch.position, mPressPos) > Screen.width * 0.03f)
			{
				mPressItem = null;
			}
			else if(Time.time - mPressTime >= mHoldTime)
			{
				mIsPush = false;
				acceleration = Vector3.zero;
				mDragItem = mPressItem;
				mPressItem = null;
				RemoveItem(mDragItem);
				stateDraggable = eState.Drag;
			}
		}
	}
}
