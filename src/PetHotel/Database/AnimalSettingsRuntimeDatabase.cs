/*
 * Keeps one record per AnimalSettings asset, created on demand. CreateOrLoad scans the records
 * linearly and, if none matches, adds a new record for those settings. IsUnlocked goes through
 * CreateOrLoad, so asking about unknown settings also adds a record for them. Records whose
 * settings asset is missing are logged and skipped during the scan.
 */
using System ;
using System.Runtime.Serialization ;
using UnityEngine ;

using elbeRo.Serialization ;
using elbeRo.Database ;
using PetHotel.GameLogic.Animals ;

namespace PetHotel.Database
{
	[Serializable()]
	[DataContract]
	public sealed class AnimalSettingsRuntimeDatabase : RuntimeDatabase<AnimalSettingsRecord>
	{
		public AnimalSettingsRuntimeDatabase(AnimalSettingsRuntimeDatabase rhs) : base(rhs) { }
		public AnimalSettingsRuntimeDatabase() { }

		public bool IsUnlocked(AnimalSettings settings)
		{
			AnimalSettingsRecord animalSettingsRecord = CreateOrLoad(settings) ;
			return animalSettingsRecord.Unlocked ;
		}

		public AnimalSettingsRecord CreateOrLoad(AnimalSettings animalSettings)
		{
			AnimalSettingsRecord record = null ;
			if (TryGetByAnimalSettings(animalSettings, out record))
			{
				return record ;
			}

			// Appended so that later lookups and saves see the same record instead of making
			// another.
			record = new AnimalSettingsRecord(animalSettings) ;
			Add(record) ;

			return record ;
		}

		bool TryGetByAnimalSettings(AnimalSettings animalSetting,  out AnimalSettingsRecord animalSettingsRecord)
		{
			animalSettingsRecord = null ;
			foreach (var record in this)
			{
				if (record.Settings)
				{
					if (record.Settings == animalSetting)
					{
						animalSettingsRecord = record ;
						return true ;
					}
				
				}
				else
				{
					Debug.LogError("There is an animal inside the animal runtime database that does not map to an asset.") ;
				}
			}

			return false ;
		}
	}
}
