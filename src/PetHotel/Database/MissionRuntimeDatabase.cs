using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Missions;
using UnityEngine;

namespace PetHotel.Database
{
	/// <summary>
	/// Database of all Mission owned by the player.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MissionRuntimeDatabase : RuntimeDatabase<MissionRecord>
	{
		//-----------------------------------------------------------------------------
		// Public Methods
		//-----------------------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------------------
		public MissionRuntimeDatabase(MissionRuntimeDatabase rhs) : base(rhs) {}
		public MissionRuntimeDatabase() {}
		//-----------------------------------------------------------------------------
		// Database
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Returns the mission record for the given mission settings.
		/// Returns false if the mission wasn't found.
		/// </summary>
		public bool TryGetByMissionSettings(MissionSettings missionSetting, out MissionRecord missionRecord)
		{
			missionRecord = null;
			
			foreach(var record in this)
			{
				// Records whose settings asset no longer resolves are logged and skipped rather
				// than matched.
				if(record.Settings)
				{
					if(record.Settings == missionSetting)
					{
						// Still returns the match for non-unique missions; only the first one in
						// iteration order is found.
						if(!record.Settings.Unique)
						{
							Debug.LogError("You should not reference an mission by its asset ID when not unique!");
						}
	
						missionRecord = record;
		
						return true;
					}
				}
				else
				{
					Debug.LogError("There is an animal mission the mission runtime database that does not map to an asset.");
				}
			}

			return false;
		}
	}
}
