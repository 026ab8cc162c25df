/*
 * Marks the item placed in this slot with a one-based deploy button ID (mDeployIndex + 1), and
 * resets the replaced item's ID to 0.
 */
using UnityEngine;

public class DeploySlot:MaterialSlot {
    public int mDeployIndex;
    private CharacterItemData mTmpData;
    public override FusionItem item {
        get {
            return base.item;
        }
        set {
            if(base.item!=null) {
                // Each edited data value is written back through mData before base.item changes.
                mTmpData=base.item.data;
				mTmpData.deployButtonID=0;
                base.item.mData=mTmpData;
            }
            if(value!=null){
                mTmpData=value.data;
                mTmpData.deployButtonID=mDeployIndex+1;
                value.mData=mTmpData;
            }
            base.item=value;
        }
    }
}
