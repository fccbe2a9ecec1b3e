/*
 * Keeps the player's items as stacks keyed by item settings. Add merges into an existing stack
 * with the same settings instead of storing a second record, Remove takes one unit off the
 * matching stack and drops the record at zero, and CountAll sums stack counts rather than counting
 * records.
 */
using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Items;
using UnityEngine;
using elbeRo.Database;

namespace PetHotel.Database
{
	/// <summary>
	/// Database of all items owned by the player.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public sealed class ItemRuntimeDatabase : RuntimeDatabase<ItemRecord>
	{		
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public ItemRuntimeDatabase(ItemRuntimeDatabase rhs) : base(rhs) {}
		public ItemRuntimeDatabase() {}
		//-----------------------------------------------------------------------------
		// IDatabase<ItemInstance>
		//-----------------------------------------------------------------------------
        /// <inheritdoc/>
        public override bool Add(ItemRecord record) 
        {
			ItemRecord existingItem = FindFirst((ItemRecord i) => {
				return i.ItemSettings == record.ItemSettings;
			});

			// Item is unique
			if(existingItem)
			{
				// A stored stack of 3 plus an added record with Count 2 leaves one record with
				// Count 5; the passed record itself is not stored.
				existingItem.Count += record.Count;
				return true;
			}

			return base.Add(record);
		}
		//-----------------------------------------------------------------------------
		// IDatabase<ItemInstance>
		//-----------------------------------------------------------------------------
        /// <inheritdoc/>
        public override bool Remove(ItemRecord record)
		{			
			ItemRecord item = FindFirst((ItemRecord i ) => {
				return i.ItemSettings == record.ItemSettings;
			});

			// Item is unique
			if(item)
			{
				if(item.Count > 0)
				{
					// Only one unit is removed per call, whatever record.Count is, so a stack of 2
					// needs two calls to disappear.
					item.Count--;
					
					if(item.Count == 0)
					{
						// The stored stack is handed to the base removal
						// once the stack hits 0.
						return base.Remove(item);
					}
					
					return true;
				}
				
				// A matching stack already at 0 or below is left untouched and reported as not
				// removed.
				return false;
			}

			return base.Remove(record);
		}

		//-----------------------------------------------------------------------------
		// IDatabase<ItemInstance>
		//-----------------------------------------------------------------------------
		/// <inheritdoc/>
		public override int CountAll(Predicate<ItemRecord> predicate)
		{
			// stack-aware counting
			int number = 0;
			foreach(var pair in records)
			{
				if(predicate(pair.Value))
				{
					// Counts units, not records: two matching stacks with Count 3 and 4 give 7.
					number += pair.Value.Count;
				}
			}
			return number;
		}
	}
}
