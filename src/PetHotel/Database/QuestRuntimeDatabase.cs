/*
 * Holds the player's active quest records and answers questions about them: lookup by settings or
 * by chain, whether any are unvisited or succeeded, and whether a new quest's chain is already
 * taken. Alongside the records it keeps a tally per settings id that Remove increments, so
 * GetQuestCycles can report how often a quest has been taken out of the database even after its
 * record is gone. The tally is serialized with the records and becomes an empty dictionary when
 * saved data lacks it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Database of all Quests owned by the player.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class QuestRuntimeDatabase : RuntimeDatabase<QuestRecord>
	{
		//-----------------------------------------------------------------------------
		// Serialization
		//-----------------------------------------------------------------------------
		[SerializeField]
		[DataMember, OptionalField(VersionAdded = 2)]
		private Dictionary<string, int> questRepetitions = new Dictionary<string, int>();

		//-----------------------------------------------------------------------------
		// Serialization
		//-----------------------------------------------------------------------------
		[OnDeserialized]
		void OnDeserialized(StreamingContext sc)
		{
			// The field is marked optional from version 2, so data written without it deserializes
			// with the dictionary null; replacing it here keeps Remove and GetQuestCycles from
			// dereferencing null.
			if(questRepetitions == null)
			{
				questRepetitions = new Dictionary<string, int>();
			}
		}
		
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public QuestRuntimeDatabase(QuestRuntimeDatabase rhs) : base(rhs) {}
		public QuestRuntimeDatabase() {}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the quest record for the given quest settings.
		/// Returns false if the quest wasn't found.
		/// </summary>
		public bool TryGetByMissionSettings(QuestSettings questSetting, out QuestRecord missionRecord)
		{
			missionRecord = null;
			
			// Linear scan that returns the first record whose settings match; when none does, the
			// out value stays null.
			foreach(var record in this)
			{
				if(record.Settings)
				{
					if(record.Settings == questSetting)
					{						
						missionRecord = record;
		
						return true;
					}
				}
				else
				{
					// Records whose settings test false are logged and skipped, and the scan goes
					// on with the next record.
					Debug.LogError("There is an animal quest the quest runtime database that does not map to an asset.");
				}
			}

			return false;
		}
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Quest related stuff
		//-----------------------------------------------------------------------------
		public bool HasNewQuests()
		{
			foreach(var record in this)
			{
				// A quest counts as new while its record has not been marked visited; the first
				// unvisited one ends the scan.
				if(!record.Visited)
				{
					return true;
				}
			}

			return false;
		}
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Quest related stuff
		//-----------------------------------------------------------------------------
		public bool HasSucceededQuests()
		{
			foreach(var record in this)
			{
				if(record.GetIsSucceeded())
				{
					return true;
				}
			}
			
			return false;
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Probes if it's possible to add a quest with this chain ID to the database.
		/// </summary>
		public bool CanAddQuest(QuestRecord questRecord)
		{
			foreach(var record in this)
			{
				// One quest per chain: if a record with chain 4 is present, any other quest of
				// chain 4 is refused, even one with different settings.
				if(record.Settings.Chain == questRecord.Settings.Chain)
				{
					// No dual-quest allowed for same quest chain
					return false;
				}
			}
			
			return true;
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the quest record with a specific chain ID. Returns null if it doesn't exist.
		/// </summary>
		public QuestRecord GetQuest(int chain)
		{
			foreach(var record in this)
			{
				// The first record whose settings carry the given chain wins.
				if(record.Settings.Chain == chain)
				{
					return record;
				}
			}
			
			return null;
		}

        //-----------------------------------------------------------------------------
        // IDatabase<QuestRecord>
        //-----------------------------------------------------------------------------
        /// <inheritdoc/>
        public override bool Remove(QuestRecord record)
        {
			// Every call bumps the tally for the settings id before the base removal runs,
			// whatever it returns: two removals of quests with the same id leave 2.
			if(questRepetitions.ContainsKey(record.Settings.Id))
			{
				questRepetitions[record.Settings.Id]++;
			}
			else
			{
				questRepetitions.Add(record.Settings.Id, 1);
			}
			
            return base.Remove(record);
        }
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Quest repetitions
		//-----------------------------------------------------------------------------
		public int GetQuestCycles(QuestSettings settings)
		{
			int cycles = 0;
			
			// Ids that were never removed have no entry and report 0.
			if(questRepetitions.TryGetValue(settings.Id, out cycles))
			{
				return cycles;
			}
			
			return 0;
		}
	}
}
