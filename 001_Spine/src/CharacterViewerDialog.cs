/*
 * Popup character view loaded from a Resources prefab. Show sets the title and close callback, and
 * the close button invokes that callback.
 */
using UnityEngine;

public class CharacterViewerDialog : CharacterView 
{
	public tk2dTextMesh mTitle;
	public tkButton mCloseButton;
	private System.Action<CharacterViewerDialog> onCloseEvent;
	
	private void Awake()
	{
		mCloseButton.onClick = delegate(tkButton obj) {
			if(onCloseEvent!=null)
			{
				onCloseEvent(this);
			}
		};
	}
	
	public void Show(CharacterItemData pData, string pTitle, System.Action<CharacterViewerDialog> pOnCloseEvent)
	{
		onCloseEvent = pOnCloseEvent;
		mTitle.text = pTitle;
		mTitle.Commit();
		Show(pData);
		// Shows the animator at once instead of waiting for the delayed WillShow.
		mCharacter.gameObject.SetActive(true);
	}
	
	public static CharacterViewerDialog CreateInstance()
	{
		GameObject prefab = Resources.Load("Utilities/Prefabs/CharacterViewer",typeof(GameObject)) as GameObject;
		return (Instantiate(prefab) as GameObject).GetComponent<CharacterViewerDialog>();
	}
}
