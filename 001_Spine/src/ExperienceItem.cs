/*
 * Reads "count" from the item data, shows it as "+count" on the label, and adds it to the
 * CoinsView coins on use.
 */
using UnityEngine;

public class ExperienceItem : Item
{
    public tk2dTextMesh mEXPLabel;

    private int mQuantity = 1000;
    
    public override void Initialize(ItemData pData)
    {
        base.Initialize(pData);

        ValueData quan;
        pData.GetValue("count", out quan);
        mQuantity = quan.intValue;

        mEXPLabel.text = "+" + mQuantity;
        mEXPLabel.Commit();
    }

    public override void Use()
    {
        base.Use();
        CoinsView.instance.coins += mQuantity;
    }
}
