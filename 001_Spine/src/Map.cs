
/*
 * Page showing a horizontally panned map made of numbered segment prefabs laid end to end. Awake
 * loads the segments and sets the panner's limits from their bounds; the panner runs only while
 * the page is active. Update sends the first touch to a raycast, so a tk2dUIItem is pressed on
 * touch-down and clicked on touch-up only if the finger stayed nearly still, letting a drag pan
 * without clicking.
 */
using UnityEngine;


public class Map : GUIPage
{
	public MapPanner mPanner;
	private Camera mCam;
	private int mLayer;
		
	public static Map instance;

	protected override void Awake()
	{
		base.Awake();

		mCam = mPanner.camera;
		mLayer = (1 >> LayerMask.NameToLayer("Default"));

		LoadMaps();

		instance = this;
	}

	private void LoadMaps()
	{
		int i = 0;
		GameObject obj;

		Transform p = transform;
		Vector3 pos = new Vector3(0, -0.04367125f, 0.332f);
		while (true)
		{
			// Loads Map0, Map1, … until a load returns null, so the segment count is the number of
			// consecutive prefabs found.
			obj = GameUtility.LoadUpdate("Map/Map" + i + "/Prefab", typeof( GameObject )) as GameObject;
			if (obj != null)
			{
				obj = (GameObject)Instantiate(obj);
				obj.transform.parent = p;
				obj.transform.localPosition = pos;

				Bounds b = obj.renderer.bounds;
				// Each next segment starts one segment width further right; two segments 5 wide
				// put the second at x + 5.
				pos.x += b.size.x;

				// The right limit ends at the last segment's right edge; the left limit comes from
				// the first segment only.
				mPanner.mMax = b.max.x;
				if (i == 0)
					mPanner.mMin = b.min.x;
			} else
			{
				break;
			}
			i++;
		}
		
		Resources.UnloadUnusedAssets();
	}

	public override void OnActivate()
	{
		base.OnActivate();
		mPanner.enabled = true;
	}
	

	public override void OnDeactivate()
	{
		base.OnDeactivate();
		mPanner.enabled = false;
	}

	private tk2dUIItem mLastItem;
	private bool mIsPush;
	private Vector3 mLastInput;
	private void OnPush(Vector3 pPos)
	{
		// A second push before a release is ignored.
		if (mIsPush)
			return;

		mIsPush = true;
		RaycastHit hit;
		if( Physics.Raycast(mCam.ScreenPointToRay(pPos), out hit, float.PositiveInfinity, mLayer))
		{
		mLastInput = pPos;
			mLastItem = hit.transform.GetComponent<tk2dUIItem>();
			mLastItem.Press(new tk2dUITouch(TouchPhase.Began, 0, pPos, Vector2.zero, 0));
		}

	}
	private void OnRelease(Vector3 pPos)
	{
		if (mIsPush == false)
			return;

		mIsPush = false;

		if (mLastItem != null)
		{
			// Horizontal movement under a tenth of the screen width counts as a tap: on a
			// 1000-pixel-wide screen 80 pixels releases the item, 150 only exits it.
			if (Mathf.Abs(mLastInput.x - pPos.x) < Screen.width * 0.1f)
			{
				RaycastHit hit;
				if( Physics.Raycast(mCam.ScreenPointToRay(pPos), out hit, float.PositiveInfinity, mLayer))
				{
					tk2dUIItem item = hit.transform.GetComponent<tk2dUIItem>();

					mLastItem.Release();
				}
				else
				{
					mLastItem.Exit();
				}
			}
			else
			{
				mLastItem.Exit();
			}
			mLastItem = null;
		}
	}

	private void Update()
	{

		if (Input.touchCount > 0)
		{
			// Only the first touch is handled.
			switch (Input.touches[0].phase)
			{
				case TouchPhase.Began:
					OnPush(Input.touches[0].position);
					break;

				case TouchPhase.Ended:
					OnRelease(Input.touches[0].position);
					break;

				case TouchPhase.Canceled:
					// A touch the system cancels ends the press without a click.
					mIsPush = false;
					if (mLastItem != null)
						mLastItem.Exit();
					mLastItem = null;
					break;
			}
		}



	}
}
