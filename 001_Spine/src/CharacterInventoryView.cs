/*
 * Scrollable list of draggable FusionItem cards, rebuilt from the player's character inventory
 * each time it is enabled. While a card is dragged, Update samples the touch about every 0.1 s and
 * highlights the ItemHolder slot under it. On release the card goes into the lit slot; with no
 * slot lit, it animates back to the list. Cards later removed from a slot come back through their
 * onRemovedToSlot callback, and disabling the view empties both the holder and the list.
 */
using UnityEngine;
using System.Collections;

public class CharacterInventoryView : ScrollViewItemDraggable 
{
	public GameObject mButtonTemplate;
	protected Vector3 mRefPos;
	public ItemHolder mItemHolder;
	private FusionItem mFocusItem;
	private Collider mFocusCollider;
	private MaterialSlot mLastActiveSlot;
	private Vector3 mCursorReorient;
	private float mElapsedT;
	private MaterialSlot mTmpSlot;
	private Bounds mFocusItemBounds;
	
	/// <summary>
	/// Drag switches the card to its small animated view and caches its collider for Update.
	/// ReleaseItem resolves the drop target, then sets Idle, which only runs the base setter.
	/// </summary>
	public override eState stateDraggable 
	{
		get {
			return base.stateDraggable;
		}
		set {
			base.stateDraggable = value;
			switch(value)
			{
			case eState.Drag:
				mFocusItem = mDragItem.GetComponent<FusionItem>();
				mFocusItem.view = FusionItem.eViewType.Small;
				mFocusCollider = mFocusItem.collider;
				break;
			case eState.ReleaseItem:
				if(mLastActiveSlot!=null)
				{
					OnReleased_ItemHolder(mLastActiveSlot,mFocusItem);
				}
				else
				{
					OnReleased_Nothing(mFocusItem);
				}
				stateDraggable = eState.Idle;
				break;
			}
		}
	}
	
	/// <summary>
	/// Animates the card to the list's spawn point, then removes it from the holder, re-adds it to
	/// the list and restores its full view.
	/// </summary>
	public void MoveItem(FusionItem pItem)
	{
		pItem.AnimateMove(mRefPos,delegate (FusionItem item) {
			mItemHolder.RemoveMaterial(item);
			AddItem(item.transform);
			item.view = FusionItem.eViewType.Full;
		},0.1f);
	}
	
	private IEnumerator WillMoveItem(FusionItem pItem)
	{
		yield return new WaitForSeconds(0.1f);
		mItemHolder.RemoveMaterial(pItem);
		AddItem(pItem.transform);
		pItem.view = FusionItem.eViewType.Full;
	}
	
	protected virtual void OnReleased_ItemHolder(MaterialSlot pSlot, FusionItem pItem)
	{
		mLastActiveSlot.highLight = false;
		mItemHolder.AddMaterial(pItem,mLastActiveSlot);
	}
	
	protected virtual void OnReleased_Nothing(FusionItem pItem)
	{
		MoveItem(pItem);
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		mButtonTemplate.SetActive(false);
		mRefPos = mButtonTemplate.transform.position;
		// Touch offset of 5% of screen height up and 6% of width left, e.g. (-61.4, 38.4) on
		// 1024x768.
		mCursorReorient.y = Screen.height*0.05f;
		mCursorReorient.x = -Screen.width*0.06f;
	}
	
	private void OnEnable()
	{
		CharacterItemData[] characterInventory = PlayerData.defaultData.characterInventory;
		if(characterInventory!=null && characterInventory.Length>0)
		{
			foreach(CharacterItemData itemData in characterInventory)
			{
				AddCharacter(itemData);
			}
			System.GC.Collect();
		}
		
		scrollPosition = new Vector3(0,0,0);
	}
	
	protected virtual void OnDisable()
	{
		mItemHolder.DestroyAllMaterial();
		Clear();
	}
	
	public override void AddItem (Transform pTransform)
	{
		pTransform.parent = transform;
		pTransform.position = mRefPos;
		pTransform.localScale = new Vector3(1,1,1);
		
		base.AddItem (pTransform);
	}
	
	public virtual FusionItem AddCharacter(CharacterItemData pData)
	{
		GameObject item = (GameObject)Instantiate(mButtonTemplate,mRefPos,Quaternion.identity);
		FusionItem fus = item.GetComponent<FusionItem>();
		fus.data = pData;
		item.SetActive(true);
		AddItem(item.transform);
		
		// A card removed from a slot comes back to this list.
		fus.onRemovedToSlot = (FusionItem item_, MaterialSlot slot)=> 
		{
			MoveItem(fus);
		};
		
		return fus;
	}
	
	protected override void Update ()
	{
		base.Update ();
		if(mStateDraggable == eState.Drag && Time.time - mElapsedT > 0.1f)
		{
			mElapsedT = Time.time;
			mFocusItemBounds = mFocusCollider.bounds;
			if(mItemHolder.IsInsideHolder(mFocusItemBounds))
			{
				// The first touch, shifted by mCursorReorient, picks the slot; the highlight moves
				// only when the slot changes.
				Vector3 screenPt = Input.touches[0].position;
				
				screenPt += mCursorReorient;
				mTmpSlot = mItemHolder.GetSlotFromScreen(screenPt);
				
				if(mTmpSlot!=mLastActiveSlot)
				{
					if(mLastActiveSlot!=null)
					{
						mLastActiveSlot.highLight = false;
					}

					mLastActiveSlot = mTmpSlot;
					
					if(mLastActiveSlot!=null)
					{
						mLastActiveSlot.highLight = true;
					}
				}
			}
			else
			{
				// Leaving the holder puts out the lit slot and clears the target so release falls
				// back to OnReleased_Nothing.
				if(mLastActiveSlot!=null)
				{
					mLastActiveSlot.highLight = false;
				}
				mLastActiveSlot = null;
			}
		}
	}
	
	public override void Clear ()
	{
		base.Clear ();
		mItemHolder.DestroyAllMaterial();
	}
}
