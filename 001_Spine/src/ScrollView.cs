using UnityEngine;
using System.Collections;

/// <summary>
/// Horizontal list scrolled by one touch. Items are laid out in columns of contentLength from the
/// first item's place; the list follows the finger, glides on release and stops between the first
/// and the last column. A touch scrolls only when it starts inside this object's collider.
/// </summary>
public class ScrollView : MonoBehaviour
{
	/// <summary>
	/// Width of one column in world units.
	/// </summary>
	public float contentLength = 1;
	/// <summary>
	/// Per-frame multiplier on the glide speed.
	/// </summary>
	public float mFriction = 0.9f;
	/// <summary>
	/// Off, touches do not scroll; a glide already running goes on.
	/// </summary>
	public bool enableScroll = true;
	/// <summary>
	/// Glide speed in world units per second, set on release.
	/// </summary>
	public Vector3 acceleration;
	/// <summary>
	/// The item transforms in column order.
	/// </summary>
	public ArrayList itemsObjec;
	
	protected Camera mCam;
	protected bool mIsPush;
	private Vector3 mScroll;
	private Vector3 mOrigin;
	private float mMin;
	private Vector3 mInitPos;
	private Vector3 mLastPos;
	private float mInitTime;
	
	/// <summary>
	/// Offset of the items from their first place: 0 shows column 0, -n*contentLength column n.
	/// Assigning clamps it and moves the items.
	/// </summary>
	public Vector3 scrollPosition
	{
		get
		{
			return mScroll;
		}
		set
		{
			mScroll = value;
			mScroll.x = Mathf.Clamp(mScroll.x, mMin, 0);
			for(int i = 0; i < itemsObjec.Count; i++)
			{
				((Transform) itemsObjec[i]).localPosition = mOrigin + mScroll + new Vector3(i * contentLength, 0, 0);
			}
		}
	}
	
	protected virtual void Awake()
	{
		itemsObjec = new ArrayList();
	}
	
	/// <summary>
	/// The first item added to an empty list fixes where column 0 is.
	/// </summary>
	public virtual void AddItem(Transform pTransform)
	{
		pTransform.parent = transform;
		if(itemsObjec.Count == 0)
		{
			mOrigin = pTransform.localPosition;
		}
		itemsObjec.Add(pTransform);
		SetupRegion();
	}
	
	public void RemoveItem(Transform pTransform)
	{
		itemsObjec.Remove(pTransform);
		SetupRegion();
	}
	
	/// <summary>
	/// Destroys every item in the list.
	/// </summary>
	public virtual void Clear()
	{
		foreach(Transform item in itemsObjec)
		{
			Destroy(item.gameObject);
		}
		itemsObjec.Clear();
		SetupRegion();
	}
	
	/// <summary>
	/// Sets the scroll limits from the item count and lays the items out again.
	/// </summary>
	public void SetupRegion()
	{
		mMin = -Mathf.Max(itemsObjec.Count - 1, 0) * contentLength;
		scrollPosition = mScroll;
	}
	
	private bool IsInside(Vector3 pScreenPos)
	{
		Bounds bounds = collider.bounds;
		Vector3 min = mCam.WorldToScreenPoint(bounds.min);
		Vector3 max = mCam.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y).Contains(pScreenPos);
	}
	
	protected virtual void Update()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			switch(touch.phase)
			{
			case TouchPhase.Began:
				mCam = tk2dUIManager.Instance.UICamera;
				if(enableScroll && IsInside(touch.position))
				{
					mIsPush = true;
					acceleration = Vector3.zero;
					mInitPos = mLastPos = mCam.ScreenToWorldPoint(touch.position);
					mInitTime = Time.time;
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if(mIsPush)
				{
					mIsPush = false;
					// Displacement over the whole press, as CameraPanner does.
					acceleration.x = GameUtility.ComputeAcceleration(mInitPos.x, mCam.ScreenToWorldPoint(touch.position).x, Time.time - mInitTime);
				}
				break;
			default:
				if(mIsPush && enableScroll)
				{
					Vector3 pos = mCam.ScreenToWorldPoint(touch.position);
					mScroll.x += pos.x - mLastPos.x;
					mLastPos = pos;
				}
				break;
			}
		}
		if(!mIsPush)
		{
			mScroll += acceleration * Time.deltaTime;
			acceleration *= mFriction;
		}
		scrollPosition = mScroll;
	}
}
