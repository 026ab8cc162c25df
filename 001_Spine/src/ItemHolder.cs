/*
 * Holds the fusion material slots and counts how many are filled. Items come in through
 * AddMaterial and leave through RemoveMaterial, a tap on a filled slot in OnRelase, or
 * DestroyAllMaterial. onAddItem fires on adds, and onRemoveItem fires on RemoveMaterial and on tap
 * removals. GetRawMaterials hands the data in the filled slots to the fusion step.
 */
using System;using System.Collections;using System.Collections.Generic;
using UnityEngine;

public class ItemHolder : tkButton
{
    public Action<MaterialSlot> onAddItem;
    public Action<MaterialSlot> onRemoveItem;
    public MaterialSlot[] mMaterials;
    
    private Bounds mHolderBounds;
    /// <summary>
    /// Number of filled slots, updated by each add and remove path in this class.
    /// </summary>
    private int mCount;
    private Vector3 mPointerPosition;
    
    #region Properties
    public int count {
        get {
            return mCount;
        }
    }
    #endregion

	#region Core Methods
	protected override void Awake (){
		base.Awake ();
		// The bounds are captured once in Awake, so moving the holder afterwards does not update
		// them.
		mHolderBounds = collider.bounds;
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		onAddItem = null;
		onRemoveItem = null;
	}
	#endregion
	
	#region API Methods
	/// <summary>
	/// Fills the first empty slot; when every slot is filled, the item is not added.
	/// </summary>
	public void AddMaterial(FusionItem pItem){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.item == null){
				AddMaterial(pItem, slot);
				break;
			}
		}
	}
	
	/// <summary>
	/// A filled slot gives its item back to the list and is not counted twice.
	/// </summary>
	public void AddMaterial(FusionItem pItem, MaterialSlot pSlot){
		
		if(pSlot.item == null){
			mCount ++;
		}
		pSlot.item = pItem;
		
		if(onAddItem != null){
			onAddItem(pSlot);			
		}
	}
	
	/// <summary>
	/// Data comes in slot order with empty slots skipped, so two filled slots out of five give an
	/// array of two.
	/// </summary>
	public CharacterItemData[] GetRawMaterials(){
		List<CharacterItemData> data = new List<CharacterItemData>(5);
		
		foreach(MaterialSlot mat in mMaterials){
			if(mat.item != null){
				data.Add(mat.item.data);
			}
		}
		return data.ToArray();
	}
	
	public MaterialSlot GetNextSlot(){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.item == null){
				return slot;
			}
		}
		return null;
	}
	
	public void RemoveMaterial(FusionItem pItem){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.item == pItem){
				slot.item = null;
				mCount --;
				
				if(onRemoveItem != null){
					onRemoveItem(slot);
				}
				break;
			}
		}
	}
	
	public bool IsFull(){
		// The holder counts as full once the count reaches the slot count, for example 5 of 5.
		return mCount >= mMaterials.Length;
	}
	
	public void DestroyAllMaterial(){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.item != null){
				// Empties each slot without raising onRemoveItem, then resets the count to zero.
				Destroy(slot.item.gameObject);
				slot.item = null;
			}
		}
		mCount = 0;
	}
	
	public bool IsInsideHolder(Bounds pBound){
		
		Vector3 center = pBound.center;
		// Only x and y decide the overlap, because z is copied from the holder's bounds.
		center.z = mHolderBounds.center.z;
		pBound.center = center;
		return mHolderBounds.Intersects(pBound);
	}
	
	public MaterialSlot GetSlotFromBound(Bounds pBound){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.IsIntersect(pBound)){
				return slot;
			}
		}
		return null;
	}
	
	public MaterialSlot GetSlotFromScreen(Vector3 pScreenPos){
		foreach(MaterialSlot slot in mMaterials){
			if(slot.IsPointInside(pScreenPos)){
				return slot;
			}
		}
		return null;
	}
	#endregion
	
	#region Overriden Method
	public override void OnRelase ()
	{
		base.OnRelase ();
		
		// With no touch, the last stored pointer position is used; it starts at Vector3.zero.
		if(Input.touchCount > 0){
			mPointerPosition = Input.touches[0].position;
		}
		
		MaterialSlot slot = GetSlotFromScreen(mPointerPosition);
		
		// Setting the item to null hands it back through the slot's item setter.
		if(slot != null && slot.item != null){
			slot.item = null;
			mCount -- ;
			if(onRemoveItem != null){
				onRemoveItem(slot);			
			}
		}
	}
	#endregion
}
