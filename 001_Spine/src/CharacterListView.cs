/*
 * Inventory list with a base-character slot and a fuse button. Fusion is available only while the
 * base slot holds a card and the holder has at least one material, and this is rechecked on every
 * holder add or remove.
 */
using UnityEngine;

public class CharacterListView : CharacterInventoryView 
{
	public ButtonFuse mFuseButton;
	public FusionCharacterView mBaseItemHolder;
	
	public bool IsFusionAvailable()
	{
		if(mBaseItemHolder.item!=null && mItemHolder.count>0)
		{
			mBaseItemHolder.OnCharacterDragged(true);
			mFuseButton.enableFuse = true;
			return true;
		}
		mBaseItemHolder.OnCharacterDragged(false);
		mFuseButton.enableFuse = false;
		return false;
	}
	
	/// <summary>
	/// Max-level cards can't be a base and animate back to the list. Otherwise any previous base
	/// card animates back before the new one takes its place.
	/// </summary>
	private void SetItemAsBase(FusionItem pItem)
	{
		if(!pItem.data.IsMaxLevel())
		{
			if(mBaseItemHolder.item!=null)
			{
				FusionItem item = mBaseItemHolder.item;
				item.AnimateMove(mRefPos,delegate (FusionItem _item) {
					AddItem(_item.transform);
				},0.5f);
			}
			mBaseItemHolder.item = pItem;
			IsFusionAvailable();
		}
		else
		{
			pItem.AnimateMove(mRefPos,delegate (FusionItem _item) {
				AddItem(_item.transform);
			},0.5f);
		}
	}
	
	protected override void OnReleased_Nothing (FusionItem pItem)
	{
		if(mBaseItemHolder.IsItemInside(pItem.mCharDisplay))
		{
			SetItemAsBase(pItem);
		}
		else
		{
			base.OnReleased_Nothing (pItem);
		}
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		mItemHolder.onAddItem += delegate(MaterialSlot item) {
			IsFusionAvailable();
		};
		
		mItemHolder.onRemoveItem += delegate(MaterialSlot item) {
			IsFusionAvailable();
		};
	}
}
