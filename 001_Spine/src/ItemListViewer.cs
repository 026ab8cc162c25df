/*
 * Inspector viewer that draws each string of a string array as a dropdown of the ids in
 * GameDatabase.active.items. Initialize takes the item ids and marks every slot unresolved with
 * -1. OnRenderItem resolves a slot's index once by matching its string, then draws the list and
 * returns the chosen id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListViewer : StringArrayViewer1
{
	private string[]	mItemList;
	private int[]		mIndexVal;
	
	public override void Initialize(SerializeValue pValue, IValueViewer pParent=null)
	{
		base.Initialize(pValue, pParent);
		List<string> list = new List<string>();
		foreach (ItemData data in GameDatabase.active.items)
		{
			list.Add(data.id);
		}
		mItemList = list.ToArray();
		mIndexVal = new int[pValue.arrayValue.stringValues.Length];
		for (int i=0; i<mIndexVal.Length; i++)
		{
			mIndexVal[i] = -1;
		}
	}
	
	protected override string OnRenderItem(int pIndex, string pValue)
	{
		// The array may have grown since Initialize; a new element is looked up like the others.
		if (pIndex >= mIndexVal.Length)
		{
			System.Array.Resize<int>(ref mIndexVal, pIndex + 1);
			mIndexVal[pIndex] = -1;
		}
		// Only unresolved slots are matched, so a string that changes elsewhere after the first
		// render is not matched again.
		if (mIndexVal[pIndex] <= -1)
		{
			bool hasValue = false;
			for (int i=0; i<mItemList.Length; i++)
			{
				if (mItemList[i] == pValue)
				{
					hasValue = true;
					mIndexVal[pIndex] = i;
					break;
				}
			}
			
			if (!hasValue)
			{
				// A string that is not among the ids falls back to index 0, so the returned value
				// becomes the first item's id.
				mIndexVal[pIndex] = 0;
			}
		}
		
		mIndexVal[pIndex] = DefaultViewer.StringList("item", mItemList, mIndexVal[pIndex], 0f);
		return mItemList[mIndexVal[pIndex]];
	}
}
