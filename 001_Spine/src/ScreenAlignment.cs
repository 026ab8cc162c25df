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
		Vector3 pos2 = transform.position;
		// Depth is kept so draw order does not change.
		pos.z = pos2.z;
		if(mLockX)
			pos.x = pos2.x;
		if(mLockY)
			pos.y = pos2.y;
		transform.position = pos;
		// Placement runs once in Awake, after which the component removes itself.
		Destroy(this, Time.smoothDeltaTime);
	}
}
