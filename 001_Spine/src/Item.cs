/*
 * Base item that keeps its ItemData. It also builds stamp items from the prefab named by the
 * data's StampType.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    private ItemData mData;
    
    public ItemData data
    {
        get
        {
            return mData;
        }
    }
    
    public virtual void Initialize(ItemData pData)
    {
        mData = pData;
    }
    
    protected virtual void Awake()
    {
    }

    public virtual void Use()
    {
    }

    public static Item LoadItemStamp(ItemData pData)
    {
        ValueData stampType;
        
        // Data without a StampType value produces no object and returns null.
        if (pData.GetValue("StampType", out stampType))
        {
            GameObject itemObj = Instantiate(Resources.Load("Items/Stamps/" + stampType.strValue, typeof(GameObject))) as GameObject;
            Item item = itemObj.GetComponent<Item>();
            item.Initialize(pData);
            
            return item;
        }
        
        return null;
    }
}
