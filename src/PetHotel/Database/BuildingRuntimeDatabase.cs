using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Serialization;

namespace PetHotel.Database
{
	/// <summary>
	/// Database of all building records owned by the player.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class BuildingRuntimeDatabase : RuntimeDatabase<BuildingRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public BuildingRuntimeDatabase(BuildingRuntimeDatabase rhs) : base(rhs) {}
		public BuildingRuntimeDatabase() {}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the building record for the given settings.
		/// Creates a new one if it wasn't already in the database.
		/// </summary>
		public BuildingRecord LoadOrCreateRecord(BuildingSettings settings)
		{
			// The first record whose Settings equals the given asset wins, so one building record
			// is kept per settings asset as long as every add goes through here.
			BuildingRecord record = FindFirst(delegate(BuildingRecord r) { return r.Settings == settings; });

			// Uses the record's implicit bool conversion; a missing match creates and adds a fresh
			// record before returning it.
			if(!record)
			{
				record = new BuildingRecord(settings);
				Add(record);
			}

			return record;
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the building record for the given settings.
		/// If the setting ID doesn't exist null is returned.
		/// Creates a new one if it wasn't already in the database.
		/// </summary>
		public BuildingRecord LoadOrCreateRecord(String settingsId)
		{
			BuildingSettings settings;
			// An id with no matching BuildingSettings asset yields null rather than creating a
			// record.
			if(Data.TryGetAsset(settingsId, out settings))
			{
				return LoadOrCreateRecord(settings);
			}

			return null;
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Finds the EnclosureInstance for a given guid, looking through all buildings.
		/// </summary>
		public bool TryGetEnclosureByGuid(String guid, out EnclosureRecord enclosureRecord)
		{
			enclosureRecord = null;
			
			// Stops at the first building that owns the guid, so a guid present in two buildings
			// resolves to the earlier one in iteration order.
			foreach (var building in this)
			{
				if(building.TryGetEnclosure(guid, out enclosureRecord))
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
		/// Adds all EnclosureInstances to a list that fulfill the given predicate, looking through all buildings.
		/// </summary>
		public void FindAllEnclosures(IList<EnclosureRecord> results, Predicate<EnclosureRecord> predicate)
		{
			foreach (var building in this)
			{
				// Appends into the caller's list without clearing it, so results accumulate across
				// buildings and across calls.
				building.FindAll(results, predicate);
			}
		}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the first EnclosureInstance that fulfills the given predicate, looking through all buildings.
		/// </summary>
		public EnclosureRecord FindFirstEnclosure(Predicate<EnclosureRecord> predicate)
		{
			foreach (var building in this)
			{
				// Buildings are searched in iteration order and the first match across all of them
				// is returned; null when nothing matches.
				EnclosureRecord record = building.FindFirst(predicate);
				if(record)
				{
					return record;
				}
			}
			
			return null;
		}
	}
}
