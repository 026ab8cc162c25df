/*
 * Counts a text label between two numbers over two seconds, enabling itself for the run.
 */
using UnityEngine;

public class CountAnimator : MonoBehaviour {

	public tk2dTextMesh mText;
	float mElapsed;
	int mFrom;
	int mTo;
	int mValue;

	public int currentValue
	{
		get{ return mValue;}
		set
		{
			mValue = value;
			mText.text = value + string.Empty;
			mText.Commit();
		}
	}

	public int targetValue
	{
		get{ return mTo;}
	}

	void Start()
	{
		if(mText == null)
			mText = GetComponent<tk2dTextMesh>();
	}

	public void StartCounter(int pFrom, int pTo)
	{
		mFrom = pFrom;
		mTo = pTo;
		mElapsed = Time.time;
		enabled = true;
	}

	void OnEnd()
	{
		enabled = false;
	}

	void Update()
	{
		float time = (Time.time - mElapsed)/2f;
		// Lerp clamps and the cast truncates: from 0 to 100, one second in shows 50, and the final
		// frame shows exactly 100.
		currentValue = (int)Mathf.Lerp(mFrom, mTo, time);
		if(time >= 1.0f)
		{
			OnEnd();
		}
	}
}
