/*
 * Reads "quantity" from the item data, and adds it to the CashView cash when the item is used.
 */
using UnityEngine;

public class FertilizerItem : ImageItem
{
    private int mQuantity = 1;

    public override void Initialize(ItemData pData)
    {
        base.Initialize(pData);

        ValueData quan;
        pData.GetValue("quantity", out quan);
        mQuantity = quan.intValue;
    }

    public override void Use()
    {
        base.Use();
        CashView.instance.cash += mQuantity;
    }
}
