using UnityEngine;

public class MapPanner : CameraPanner {

	protected override void Awake()
	{
		base.Awake();

		// Converts the screen corner to world space, and its x is used as the half-width to shrink
		// the pan limits so the view never shows past the map edges.
		mScreenHalf = mCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		mMin += mScreenHalf.x;
		mMax -= mScreenHalf.x;

		Vector3 pos = position;
		// The view starts on the active location, or at the map's far end once every stage is cleared.
		pos.x = MapLocation.active != null ? MapLocation.active.transform.position.x : mMax;
		position = pos;
	}
}
