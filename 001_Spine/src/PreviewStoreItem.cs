using UnityEngine;

/// <summary>
/// Shows the focused store item: title, description and one price, checked in the order real
/// money, cash, coins.
/// </summary>
public class PreviewStoreItem : MonoBehaviour
{
	public tk2dTextMesh mTitle;
	public tk2dTextMesh mDescription;
	public tk2dTextMesh mPrice;
	
	public void SetItem(ItemType1 pItem)
	{
		mTitle.text = pItem.mTitle;
		mTitle.Commit();
		mDescription.text = pItem.mDescription;
		mDescription.Commit();
		if(pItem.realMoneyPrice > 0)
			mPrice.text = "$" + pItem.realMoneyPrice;
		else
			mPrice.text = (pItem.cashPrice > 0 ? pItem.cashPrice : pItem.coinsPrice) + string.Empty;
		mPrice.Commit();
	}
}
