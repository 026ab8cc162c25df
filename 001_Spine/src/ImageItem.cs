/*
 * Shows the texture named after the item's data name on this object's material.
 */
using UnityEngine;

public class ImageItem : Item
{
    public override void Initialize(ItemData pData)
    {
        base.Initialize(pData);
        renderer.material.mainTexture = Resources.Load("Items/Textures/Medium/" + pData.name) as Texture;
    }
}
