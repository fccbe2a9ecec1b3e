/*
 * Wraps a mission record as a reference, built from the record or from its guid, and resolves the
 * guid against the local player's mission database. The implicit casts convert between the record
 * and the reference in both directions.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Reference to a <see cref="MissionRecord"/>.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MissionRecordRef : AbstractRecordRef<MissionRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public MissionRecordRef() {}
		public MissionRecordRef(MissionRecord record) : base(record) {}
		public MissionRecordRef(String guid) : base(guid) {}
		//-----------------------------------------------------------------------------
		// IRecordRef
		//-----------------------------------------------------------------------------
		/// <inheritdoc />
		/// <remarks>
		/// Searches the record stores in the players database.
		/// </remarks>
		protected override MissionRecord FindRecord(string guid)
		{
			// Missions are looked up by guid in the player's mission database, so
			// LocalPlayer.Instance and its record must be set up whenever this is called.
			return LocalPlayer.Instance.Record.Missions.GetByGUID(guid);
		}
		//-----------------------------------------------------------------------------
		// Casts
		//-----------------------------------------------------------------------------
		public static implicit operator MissionRecordRef(MissionRecord mission)
		{
			return new MissionRecordRef(mission);
		}
		
		public static implicit operator MissionRecord(MissionRecordRef reference)
		{
			// The reference must not be null, because its Record is read directly.
			return reference.Record;
		}
	}
}
