/*
 * On HD screens scales the object by 1 + mScaleAddition, e.g. to 75% with the default -0.25.
 */
using UnityEngine;

public class ResizeOnHD : MonoBehaviour {

	public float mScaleAddition = -0.25f;
	// Use this for initialization
	void Start () {
		if(GameUtility.isHD())
		{
			transform.localScale = transform.localScale + transform.localScale * mScaleAddition;
		}
	}
}
