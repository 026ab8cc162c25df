using UnityEngine;

/// <summary>
/// Base of the items on sale in the store: the id and prices come from the prefab, the status is
/// what the store last reported.
/// </summary>
public class BaseItem : MonoBehaviour, StoreItem
{
	public string mId;
	public int mCoinsPrice;
	public int mCashPrice;
	public float mRealMoneyPrice;
	private eItemStatus mStatus = eItemStatus.Unknown;
	
	public string id { get { return mId; } }
	public int coinsPrice { get { return mCoinsPrice; } }
	public int cashPrice { get { return mCashPrice; } }
	public float realMoneyPrice { get { return mRealMoneyPrice; } }
	public eItemStatus status { get { return mStatus; } }
	
	public virtual void OnChangedStatus(eItemStatus pStatus, object pData = null)
	{
		mStatus = pStatus;
	}
}
