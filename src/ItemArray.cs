/*
 * Keeps a count for each item in a list of item and count pairs, serialized by both Unity and data
 * contracts. Every lookup and change goes through GetItemPair, a linear scan that returns the
 * first pair whose item Id matches, or null. Adding to an existing pair grows a stackable item's
 * count and pins a non-stackable one at 1. Removal deletes a pair once its count falls to zero or
 * below, so absent items count as 0.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Runtime.Serialization;

[Serializable]
[KnownType(typeof(ItemArray.ItemPair))]
[DataContract]
public class ItemArray : IItemArray
{
    #region Serialized Members

    /// <summary>
    /// This list is the only state, and AddItem updates an existing pair rather than appending a
    /// second pair with the same Id.
    /// </summary>
    [SerializeField]
    [DataMember]
    private List<ItemPair> items = new List<ItemPair>();

    #endregion

    #region Public methods

    public IItem GetItem(int id)
    {
        var pair = GetItemPair(id);
        return pair == null ? null : pair.item;
    }

    private ItemPair GetItemPair(int id)
    {
        // Find the item with the given id
        for (int i = 0, size = items.Count; i < size; i++)
        {
            if (items[i].item.Id == id)
                return items[i];
        }

        return null;
    }

    public bool Contains(int id)
    {
        return GetItem(id) != null;
    }
    public bool Contains(IItem item)
    {
        return GetItem(item.Id) != null;
    }

    public virtual bool AddItem(IItem item, int count = 1)
    {
        var pair = GetItemPair(item.Id);
        if (pair == null)
        {
            // A new pair stores count exactly as passed, whether or not the item is stackable.
            items.Add(new ItemPair(item, count));
        }
        else
        {
            // Example: a stackable pair at 3 plus count 2 becomes 5, while a non-stackable pair
            // stays at 1 whatever count is passed.
            pair.count = item.Stackable ? pair.count + count : 1;
        }

        return true;
    }

    public virtual bool RemoveItem(IItem item, int count = 1)
    {
        var pair = GetItemPair(item.Id);
        if (pair != null)
        {
            // Example: a stackable pair at 5 minus 7 gives -2, so it is removed, and a
            // non-stackable pair always drops to 0 and is removed.
            pair.count = item.Stackable ? pair.count - count : 0;
            if (pair.count <= 0)
            {
                items.Remove(pair);
            }

            // Returns true whenever a pair existed, even if it survives with a smaller count.
            return true;
        }

        return false;
    }

    public virtual void Clear()
    {
        items.Clear();
    }

    #endregion

    #region Public properties

    public virtual int Count(IItem item)
    {
        return Count(item.Id);
    }

    public virtual int Count(int id)
    {
        var pair = GetItemPair(id);
        return pair == null ? 0 : pair.count;
    }

    #endregion

    #region Private nested classes

    [Serializable]
    [DataContract]
    class ItemPair
    {
        #region Constructors

        public ItemPair(IItem item, int count)
        {
            this.item = item;
            this.count = count;
        }

        #endregion

        #region Public variables

        [DataMember]
        public IItem item;

        [DataMember]
        public int count;

        #endregion
    }

    #endregion
}
