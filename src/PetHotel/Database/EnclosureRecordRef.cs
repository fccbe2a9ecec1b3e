/*
 * Wraps an enclosure record as a reference that can be built from the record itself or from its
 * guid string, and resolves guids by searching the local player's buildings. The implicit casts
 * let code pass either an EnclosureRecord or this reference where the other is expected.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Reference to a <see cref="EnclosureRecord"/>.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class EnclosureRecordRef : AbstractRecordRef<EnclosureRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public EnclosureRecordRef() {}
		public EnclosureRecordRef(EnclosureRecord record) : base(record) {}
		public EnclosureRecordRef(String guid) : base(guid) {}
		//-----------------------------------------------------------------------------
		// IRecordRef
		//-----------------------------------------------------------------------------
		/// <inheritdoc />
		/// <remarks>
		/// Looks through all buildings in the players database.
		/// </remarks>
		protected override EnclosureRecord FindRecord(string guid)
		{
			EnclosureRecord record;
			// Enclosures live inside building records, not in a database of their own, so the guid
			// is looked up through every building in the player's building database; a miss yields
			// null.
			if(LocalPlayer.Instance.Record.Buildings.TryGetEnclosureByGuid(guid, out record))
			{
				return record;
			}

			return null;
		}
		//-----------------------------------------------------------------------------
		// Casts
		//-----------------------------------------------------------------------------
		public static implicit operator EnclosureRecordRef(EnclosureRecord enclosure)
		{
			return new EnclosureRecordRef(enclosure);
		}
		
		public static implicit operator EnclosureRecord(EnclosureRecordRef reference)
		{
			return reference.Record;
		}
	}
}
