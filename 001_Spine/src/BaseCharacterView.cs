/*
 * Base view that shows one character as a name label and a tk2d sprite animator. Assigning
 * characterData writes the name and swaps the animator library for the character type and
 * evolution state. The animator is then hidden and shown again 0.1 s later; an empty type just
 * hides it. Subclasses extend the setter.
 */
using UnityEngine;
public class BaseCharacterView : MonoBehaviour 
{
	public tk2dTextMesh mName;
	public tk2dSpriteAnimator mCharacter;
	public System.Action<BaseCharacterView> mOnSetItem;
	private CharacterItemData mCharacterData;
	
	public virtual CharacterItemData characterData {
		get {
			return mCharacterData;
		}
		set {
			mCharacterData = value;
			if(mName!=null)
			{
				mName.text = value.GetCharacterData().name;
				mName.Commit();
			}
			if(mCharacterData.characterType!=null && mCharacterData.characterType.Length>0)
			{
				mCharacter.Stop(); 
				mCharacter.Library = CharacterData.GetAnimationData(mCharacterData.characterType,mCharacterData.IsEvolved());
				mCharacter.Sprite.SetSprite(0); 
				mCharacter.gameObject.SetActive(false);
				Invoke("WillShow",0.1f);
				if(mOnSetItem!=null)
				{
					mOnSetItem(this);
				}
			}
			else
			{
				mCharacter.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Invoke calls this by its name, so renaming it breaks the delayed show.
	/// </summary>
	private void WillShow()
	{
		mCharacter.gameObject.SetActive(true);
	}
	
	public void Show(CharacterItemData pData)
	{
		this.gameObject.SetActive(true);
		characterData = pData;
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
		mCharacter.gameObject.SetActive(false);
	}
}
