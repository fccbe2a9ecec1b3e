/*
 * Animal record store with a linear search for the first record whose Settings asset matches the
 * one given. A match is still returned when those settings are not Unique, only with an error
 * logged. Records without settings are logged and skipped.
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
	public sealed class AnimalRuntimeDatabase : RuntimeDatabase<AnimalRecord>
	{
		public AnimalRuntimeDatabase(AnimalRuntimeDatabase rhs) : base(rhs) { }
		public AnimalRuntimeDatabase() { }

		public bool TryGetByAnimalSettings(AnimalSettings animalSetting, out AnimalRecord animalRecord)
		{
			animalRecord = null ;
			foreach (var record in this)
			{
				// Unity truthiness check; a destroyed or missing asset counts as absent.
				if (record.Settings)
				{
					if (record.Settings == animalSetting)
					{
						if (!record.Settings.Unique)
						{
							Debug.LogError("You should not reference an animal by its asset ID when not unique!") ;
						}

						animalRecord = record ;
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
