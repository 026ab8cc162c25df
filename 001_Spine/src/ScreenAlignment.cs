/*
 * Places the object once at a screen percentage of a camera, the UI camera by default, keeping its
 * z and any locked axis, then removes this component.
 */
using UnityEngine;

public class ScreenAlignment : MonoBehaviour {

	public Camera mCamera;
	public Vector2 mScreenPercent;
	public bool mLockX = false;
	public bool mLockY = false;

	void Awake ()
	{
		if(mCamera == null)
			mCamera = tk2dUIManager.Instance.UICamera;
		Vector3 pos = GameUtility.ScreenPercentToWorld(mCamera, mScreenPercent);
		Vector3 current = transform.position;
		pos.z = current.z;
		if(mLockX)
			pos.x = current.x;
		if(mLockY)
			pos.y = current.y;
		transform.position = pos;
		Destroy(this, Time.smoothDeltaTime);
	}
}
