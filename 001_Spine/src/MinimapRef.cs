/*
 * Links a tracked object to its sprite on the minimap. Initialize records the sprite and the
 * tracked transform; Update then, at most once per updateRate seconds, sends the position to
 * Minimap.UpdateReference when it has changed. The sprite follows the object's active state and is
 * destroyed with it.
 */
using UnityEngine;

public class MinimapRef : MonoBehaviour {

	private bool mIsStatic = false;
	public bool isStatic
	{
		get { return mIsStatic; }
		// Disabling the component stops Update; OnDisable then leaves the sprite visible while the
		// object is active.
		set { mIsStatic = value; enabled = !value; }
	}

	private float mElapsed = 0;
	[HideInInspector]
	public Transform displayTransform;

	private GameObject mDisplay;
	public GameObject display
	{
		get { return mDisplay; }
	}

	[HideInInspector]
	public Transform refTransform;

	private Vector3 mWorldLocation;
	public Vector3 worldLocation
	{
		get { return mWorldLocation; }
	}

	private Vector3 mMinimapLocation;
	Vector3 minimapLocation
	{
		get { return mMinimapLocation; }
		set { mMinimapLocation = value; displayTransform.position = value; }
	}

	[HideInInspector]
	public float updateRate = 0.1f;

	public void Initialize(GameObject pDisplay)
	{
		mDisplay = pDisplay;
		displayTransform = mDisplay.transform;
		refTransform = transform;
	}

	private void OnEnable()
	{
		if (mDisplay != null)
			mDisplay.SetActive( gameObject.activeInHierarchy );
	}

	private void OnDisable()
	{
		if (mDisplay != null)
			mDisplay.SetActive( gameObject.activeInHierarchy );
	}

	private void OnDestroy()
	{
		if (mDisplay != null)
		{
			Destroy(mDisplay);
		}

		Minimap.RemoveMapRef(this);
	}
	
	void Update () {
		// The timer restarts only when a move is sent, and only a change in x counts as a move.
		if (Time.time - mElapsed > updateRate)
		{
			if (mWorldLocation.x != refTransform.position.x)
			{
				mElapsed = Time.time;
				mWorldLocation = refTransform.position;
				Minimap.UpdateReference(this);
			}
		}
	}
}
