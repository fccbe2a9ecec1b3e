/*
 * Holds all mission settings, names a first mission and picks a random eligible mission for a
 * player.
 */
using System.Collections.Generic;
using UnityEngine;
using elbeRo;
using elbeRo.Database;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Missions
{
	public sealed class MissionDatabase : AbstractDatabase<MissionSettings>
	{
		public MissionSettings FirstMission { get { return firstMission; } }
		[SerializeField]
		[VerifyNotNull]
		MissionSettings firstMission = null;
		public static MissionSettings GetRandomMission(IPlayer player, AnimalType animalType = AnimalType.None, List<MissionSettings> ignoredMissions = null)
		{
			AbstractDatabase<MissionSettings> database;
			Data.TryGetDatabase(out database);
			MissionDatabase missionDatabase = (MissionDatabase)database;

			AnimalType unlockedAnimalTypes = player.Record.UnlockedAnimalTypes;

			MissionSettings retVal = null;
			// A mission qualifies when its animal types overlap the requested type, or are
			// non-empty if None was requested, and also overlap the player's unlocked types. Its
			// specific animal must be unlocked unless it picks animals at random, and it must be
			// neither unique nor in the ignored list. A mission tagged with two types passes if
			// either is requested and either is unlocked.
			List<MissionSettings> foundMissions = missionDatabase.FindAll(delegate(MissionSettings mission)
			{
				AnimalType missionAnimalType = animalType == AnimalType.None ? mission.AnimalType : animalType;

				bool returnValue = ((mission.AnimalType & missionAnimalType) != AnimalType.None) && ((mission.AnimalType & unlockedAnimalTypes) != AnimalType.None);
				if(returnValue && !mission.RandomAnimal)
				{
					returnValue &= player.Record.IsAnimalUnlocked(mission.Animal);
				}

				return (ignoredMissions == null || !ignoredMissions.Contains(mission)) && returnValue && !mission.Unique;
			});

			// Random.Range with int bounds excludes the upper bound, so every match is equally
			// likely; with no match, null is returned.
			if (foundMissions.Count != 0)
				retVal = foundMissions[Random.Range(0, foundMissions.Count)];

			return retVal;
		}
	}
}
