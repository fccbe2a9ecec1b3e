/*
 * Wraps a quest record as a reference, built from the record or from its guid, and resolves the
 * guid against the local player's quest database. The implicit casts convert between the record
 * and the reference in both directions.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Reference to a <see cref="QuestRecord"/>.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class QuestRecordRef : AbstractRecordRef<QuestRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public QuestRecordRef() {}
		public QuestRecordRef(QuestRecord record) : base(record) {}
		public QuestRecordRef(String guid) : base(guid) {}
		//-----------------------------------------------------------------------------
		// IRecordRef
		//-----------------------------------------------------------------------------
		/// <inheritdoc />
		/// <remarks>
		/// Searches the record stores in the players database.
		/// </remarks>
		protected override QuestRecord FindRecord(string guid)
		{
			// Quests are looked up by guid in the player's quest database, so LocalPlayer.Instance
			// and its record must exist when this runs.
			return LocalPlayer.Instance.Record.Quests.GetByGUID(guid);
		}
		//-----------------------------------------------------------------------------
		// Casts
		//-----------------------------------------------------------------------------
		public static implicit operator QuestRecordRef(QuestRecord quest)
		{
			return new QuestRecordRef(quest);
		}
		
		public static implicit operator QuestRecord(QuestRecordRef reference)
		{
			// The reference must not be null, because its Record is read directly.
			return reference.Record;
		}
	}
}
