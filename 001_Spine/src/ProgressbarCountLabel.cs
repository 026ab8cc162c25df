using UnityEngine;

/// <summary>
/// A progress bar filled to current/max, with the current value written on its label.
/// </summary>
public class ProgressbarCountLabel : MonoBehaviour
{
	public tk2dUIProgressBar mBar;
	public tk2dTextMesh mCount;
	
	public void SetValue(float pCurrent, float pMax)
	{
		mBar.Value = pCurrent / pMax;
		mCount.text = pCurrent + string.Empty;
		mCount.Commit();
	}
}
