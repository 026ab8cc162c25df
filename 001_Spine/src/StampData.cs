using ProtoBuf;
using UnityEngine;

/// <summary>
/// Protobuf contract. Member number 1 must stay fixed for data that is already serialised.
/// </summary>
[ProtoContract]
public struct StampData
{
    [ProtoMember(1), Viewer(typeof(ItemListViewer))]
    public string[] itemIDs;

    public ItemData GetRandomItem()
    {
        // Returns the item for one of the listed IDs, each as likely.
        return GameDatabase.active.GetItem(itemIDs[Random.Range(0, itemIDs.Length)]);
    }
}
