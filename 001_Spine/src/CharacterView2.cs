/*
 * Character view with a 1-based level label, an EXP bar and star icons. It redraws only when the
 * new data differs from the current data, and it hides the level and stars for an empty type.
 */
using UnityEngine;

public class CharacterView2 : BaseCharacterView 
{
	public tk2dTextMesh mLevel;
	public GameObject[] mStars;
	public tk2dUIProgressBar mEXP;
	
	public override CharacterItemData characterData {
		get {
			return base.characterData;
		}
		set {
			if(!base.characterData.Equals(value))
			{
				base.characterData = value;
				if(value.characterType!=null && value.characterType.Length>0)
				{
					mLevel.gameObject.SetActive(true);
					mLevel.text = "Lv "+(value.level+1);
					mLevel.Commit();
					
					if(mEXP!=null)
					{
						mEXP.Value = value.exp/value.maxExp;
					}
					
					if(mStars!=null)
					{
						int stars = value.GetStars();
						for(int i=0;i<mStars.Length;i++)
						{
							// With 2 stars, the first two icons show.
							mStars[i].SetActive(i<stars);
						}
					}
				}
				else
				{
					mLevel.gameObject.SetActive(false);
					if(mStars!=null)
					{
						foreach(GameObject star in mStars)
						{
							star.SetActive(false);
						}
					}
				}
			}
		}
	}
}
