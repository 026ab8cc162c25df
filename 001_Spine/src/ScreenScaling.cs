/*
 * When the game aspect matches either setting, sets the sliced sprite's width to mValue and leaves
 * its height unchanged.
 */
using UnityEngine;

public class ScreenScaling : MonoBehaviour {

	public BaseScene.eAspectType mAspect;
	public BaseScene.eAspectType mAspect2;
	tk2dSlicedSprite mSprite;
	public float mValue = 1462.017f;

	void Awake ()
	{
		if(BaseScene.gameAspect == mAspect || BaseScene.gameAspect == mAspect2)
		{
			mSprite = GetComponent<tk2dSlicedSprite>();
			Vector2 dimension = mSprite.dimensions;
			dimension.x = mValue;
			mSprite.dimensions = dimension;
		}
	}
}
