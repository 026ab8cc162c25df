/*
 * Inventory view for putting characters into deploy slots. Dropping an item into the holder is
 * refused, with a dialog, when a slot already holds the same character type. An item whose saved
 * deployButtonID is above 0 is moved into the matching slot once it is listed. On disable, the
 * slotted and listed items are saved back as the player's inventory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipCharacterInventory:CharacterInventoryView {
    public Page mParentPage;

    protected override void OnDisable() {
        CharacterItemData[] rawMaterials=mItemHolder.GetRawMaterials();
        // Saves only when at least one slot is filled; an empty holder leaves the saved inventory
        // as it was.
        if(rawMaterials.Length>0) {
            List<CharacterItemData> charItems=new List<CharacterItemData>();
            charItems.AddRange(rawMaterials);

            foreach(Transform item in itemsObjec) {
                charItems.Add(item.GetComponent<FusionItem>().data);
            }
			
			PlayerData.defaultData.characterInventory=charItems.ToArray();
			PlayerData.defaultData.Save();
        }
        base.OnDisable();
    }

    protected override void OnReleased_ItemHolder(MaterialSlot pSlot,FusionItem pItem) {
		if(CheckType(pItem)) {
	        base.OnReleased_ItemHolder(pSlot,pItem);
		}
		else {
			// Holds the parent page in Disable_Enable while the dialog is open, and the dialog's
			// callback sets it back to De_Activate.
			mParentPage.process=Page.eProcessType.Disable_Enable;
			DialogBox.Show("EQUIP", "Only one deploy slot is available for character " + pItem.data.GetCharacterData().name + "!", (state)=>{
				mParentPage.process=Page.eProcessType.De_Activate;
			}, DialogBox.eButtonType.Ok,mParentPage);

			// The refused item is handled as if it had been dropped nowhere.
			OnReleased_Nothing(pItem);
		}
	}

	/// <summary>
	/// Returns false when any filled slot already holds the same characterType.
	/// </summary>
	private bool CheckType(FusionItem pItem){
		foreach(MaterialSlot materialSlot in mItemHolder.mMaterials) {
			if(materialSlot.item!=null) {
				if(materialSlot.item.data.characterType==pItem.data.characterType) {
					return false;
				}
			}
        }
		return true;
	}

    public override FusionItem AddCharacter(CharacterItemData pData) {
        FusionItem fusionItem=base.AddCharacter(pData);
        if(pData.deployButtonID>0) {
            // deployButtonID is one-based, so an ID of 3 goes into slot index 2.
            StartCoroutine(SetToHolder(fusionItem,pData.deployButtonID-1));
        }
        return fusionItem;
    }

    IEnumerator SetToHolder(FusionItem pItem,int pButton) {
        // Waits Time.deltaTime seconds before moving the item from the list into its slot, then
        // rebuilds the region.
        yield return new WaitForSeconds(Time.deltaTime);
        RemoveItem(pItem.transform);
        mItemHolder.AddMaterial(pItem, mItemHolder.mMaterials[pButton]);
        SetupRegion();
    }
}
