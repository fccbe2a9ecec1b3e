using System;
using System.Runtime.Serialization;
using PetHotel.GameLogic.Tutorial;
using UnityEngine;
using elbeRo.Database;

namespace PetHotel.Database
{
	/// <summary>
	/// Database of all tutorial records.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class TutorialRuntimeDatabase : RuntimeDatabase<TutorialRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public TutorialRuntimeDatabase(TutorialRuntimeDatabase rhs) : base(rhs) {}
		public TutorialRuntimeDatabase() {}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the tutorial record for the given tutorial instance.
		/// Creates a new one if it wasn't already in the database.
		/// </summary>
		public TutorialRecord LoadOrCreateRecord(TutorialStatemachineController tutorial)
		{
			// One tutorial record is kept per tutorial controller when every add goes through
			// here.
			TutorialRecord record = FindFirst((TutorialRecord r) => { return r.Tutorial == tutorial; });

			if(!record)
			{
				record = new TutorialRecord(tutorial);
				Add(record);
			}
			
			return record;
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the tutorial record for the tutorial with given settings.
		/// If the setting ID doesn't exist, null is returned.
		/// Creates a new one if it wasn't already in the database.
		/// </summary>
		public TutorialRecord LoadOrCreateRecord(String settingsId)
		{
			TutorialStatemachineController tutorial;
			// An id with no matching tutorial asset yields null rather than creating a record.
			if(Data.TryGetAsset(settingsId, out tutorial))
			{
				return LoadOrCreateRecord(tutorial);
			}
			
			return null;
		}
	}
}
