/*
 * Wraps an item record as a reference, built from the record or from its guid, and resolves the
 * guid against the local player's item database. The two implicit casts convert between records
 * and references in either direction.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Reference to a <see cref="ItemRecord"/>.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class ItemRecordRef : AbstractRecordRef<ItemRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public ItemRecordRef() {}
		public ItemRecordRef(ItemRecord record) : base(record) {}
		public ItemRecordRef(String guid) : base(guid) {}
		//-----------------------------------------------------------------------------
		// IRecordRef
		//-----------------------------------------------------------------------------
		/// <inheritdoc />
		/// <remarks>
		/// Searches the record stores in the players database.
		/// </remarks>
		protected override ItemRecord FindRecord(string guid)
		{
			// Unlike enclosures, items sit in their own database, so a single guid query on the
			// player's item database is enough.
			return LocalPlayer.Instance.Record.Items.GetByGUID(guid);
		}
		//-----------------------------------------------------------------------------
		// Casts
		//-----------------------------------------------------------------------------
		public static implicit operator ItemRecordRef(ItemRecord item)
		{
			return new ItemRecordRef(item);
		}
		
		public static implicit operator ItemRecord(ItemRecordRef reference)
		{
			// The reference passed in must not be null, since its Record is read directly.
			return reference.Record;
		}
	}
}
