/*
 * Store page kept as a single instance. Show creates it from a prefab when needed, makes it the
 * current page and raises Show on the static mState hook. Hide raises Hide and destroys the
 * object, and OnDestroy then clears both the instance and the hook, so listeners must subscribe
 * again for the next store. Hide and BuyItem need a live instance.
 */
using UnityEngine;
using System;

public class Store : GUIPage {
	public delegate void OnResultDelegate(StoreItem pItem, eItemStatus pStatus);
	
	private static Store mInstance;
	
	/// <summary>
	/// Store state hook
	/// </summary>
	public static Action<Store.eStoreState> mState;
	
	public enum eStoreState {
		Show,
		Hide,
		BuyItem
	}
	
	public struct PurchaseTransaction {
		public StoreItem mItem;
		
		public OnResultDelegate mResultEvent;
		
		/// <summary>
		/// Notifies the item first, then the optional result callback with the same status.
		/// </summary>
		public void Callback(eItemStatus pStatus) {
			mItem.OnChangedStatus(pStatus, null);
			
			if(mResultEvent != null)
				mResultEvent(mItem, pStatus);
		}
	}
	
	protected override void Awake() {
		base.Awake();
		mInstance = this;
		SetCurrentPage(this);
	}
	
	protected virtual void OnDestroy() {
		mState = null;
		mInstance = null;
	}
	
	protected virtual void OnBuyItem(StoreItem pItem, OnResultDelegate pOnResult)
	{
        // The base version only reports BuyItem and ignores pItem and pOnResult.
        if(mState != null)
            mState(eStoreState.BuyItem);
	}
	
	protected virtual void OnBuyItemResult(PurchaseTransaction pTransaction, eItemStatus pStatus) {
		pTransaction.Callback(pStatus);
	}
	
	protected virtual void OnShow() {
		if (mState != null)
            mState(eStoreState.Show);
            
	}
	
	protected virtual void OnHide() {
		if (mState != null)
            mState(eStoreState.Hide);
           
		
		Destroy(gameObject);
	}
	
	public static void Show() {
		// Opened from a dialog's callback, the store stays current instead of the page under the dialog.
		DialogBox.mLastActivePage = null;
		if(mInstance == null) {
			mInstance = ((GameObject) Instantiate(Resources.Load("Utilities/Prefabs/Store", typeof(GameObject)))).GetComponent<Store>();
		}
		SetCurrentPage(mInstance);
		mInstance.OnShow();
	}
	
	public static void Hide() {
		mInstance.OnHide();
	}
		
	public static void BuyItem(StoreItem pItem, OnResultDelegate pOnResult) {
		mInstance.OnBuyItem(pItem, pOnResult);
	}
	
	public static void GetItemStatus() {
		
	}
}
