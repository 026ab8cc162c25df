using UnityEngine;

/// <summary>
/// Cycles the colour of every tk2d sprite and text mesh on this object and its children through
/// mColors; each UpdateColor call moves mStep of the way towards the next colour.
/// </summary>
public class UpdateTKColor : MonoBehaviour
{
	public Color[] mColors = { Color.white, Color.clear };
	public float mStep = 0.1f;
	private tk2dBaseSprite[] mSprites;
	private tk2dTextMesh[] mTexts;
	private int mIndex;
	private float mLerp;
	
	void Awake()
	{
		mSprites = GetComponentsInChildren<tk2dBaseSprite>(true);
		mTexts = GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	public void UpdateColor()
	{
		mLerp += mStep;
		if(mLerp >= 1)
		{
			mLerp = 0;
			mIndex = (mIndex + 1) % mColors.Length;
		}
		Color color = Color.Lerp(mColors[mIndex], mColors[(mIndex + 1) % mColors.Length], mLerp);
		foreach(tk2dBaseSprite sprite in mSprites)
		{
			sprite.color = color;
		}
		foreach(tk2dTextMesh text in mTexts)
		{
			text.color = color;
			text.Commit();
		}
	}
}
