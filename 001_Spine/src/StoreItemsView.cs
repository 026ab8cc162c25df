/*
 * Scroll strip of store items that shows the snapped item in the preview a few frames after each
 * snap. Restarting the coroutine lets only the latest snap through, and mItems must not be empty.
 */
using UnityEngine;
using System.Collections;

public class StoreItemsView : ScrollSnap {
	public PreviewStoreItem mPreviewItem;
	public ItemType1[] mItems;
	
	protected override void Awake () {
		base.Awake();
		
		foreach(BaseItem item in mItems) {
			AddItem(item.transform);
		}
		
		focusColumn = 0;
		
		StartCoroutine(_OnSnap(0));
		
	}
	
	protected override void OnSnapValue (int pNewValue)
	{
		base.OnSnapValue (pNewValue);
		
		StopAllCoroutines();
		StartCoroutine(_OnSnap(pNewValue));
	}
	
	private IEnumerator _OnSnap(int pValue) {
		yield return new WaitForSeconds(10 * Time.deltaTime);
		
		mPreviewItem.SetItem(mItems[pValue]);		
	}
}
