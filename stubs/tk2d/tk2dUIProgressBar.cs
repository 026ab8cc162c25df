// Stand-in for 2D Toolkit's tk2dUIProgressBar: a value from 0 to 1, nothing drawn.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	private float mValue;

	public float Value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
