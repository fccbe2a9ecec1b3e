/*
 * Holds a set of items and finds one by Id, and GetItem returns the default value when none match
 * and throws if several share that Id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ItemManager<ItemType> where ItemType:IItem
{
    [SerializeField]
    private HashSet<ItemType> items = new HashSet<ItemType>();

    public HashSet<ItemType> Items
    {
        get{ return items;}
    }

    public ItemType GetItem(int id)
    {
        return Items.SingleOrDefault(i => i.Id==id);
    }

    public void Add(ItemType item)
    {
        items.Add(item);
    }

    public void Remove(ItemType item)
    {
        items.Remove(item);
    }
}
