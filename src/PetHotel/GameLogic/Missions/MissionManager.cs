/*
 * Creates pet-hotel missions and offers them to the player. A random mission is picked for an
 * enclosure, its animals and owners are generated, and the resulting record is offered for
 * acceptance. StartRandomMission, StartMission, StartMissionWithAnimal and the record overload of
 * StartMission form one chain, each building the inputs for the next. On each day cycle,
 * OnDayCycled picks empty unlocked enclosures and thins them by a chance that drops as enclosures
 * fill. The rest go to the StartMissions coroutine, which offers one mission at a time and waits
 * for each answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using elbeRo.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Owner;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Missions
{
    public sealed class MissionManager : Singleton<MissionManager>
    {
        /// <summary>
        /// Switched on by Initialize; while it is false, OnDayCycled starts no missions.
        /// </summary>
        public static bool StartMissionsOnDayCycle { get; set; }

        public static void Initialize(IPlayer player)
        {
            StartMissionsOnDayCycle = true;
        }

        public static void Shutdown()
        {
            
        }

        #region StartMission

        /// <summary>
        /// Uses the enclosure's animal type as the filter. Logs and returns false when no mission
        /// matches; otherwise returns whatever StartMission returns.
        /// </summary>
        public bool StartRandomMission(IPlayer player, EnclosureRecord enclosureRecord, Action<MissionRecord, MissionAcceptResult> onAcceptedMission = null)
        {
            MissionSettings missionSettings = MissionDatabase.GetRandomMission(player, enclosureRecord.AnimalType);
            if (missionSettings)
                return StartMission(player, enclosureRecord, missionSettings, onAcceptedMission);
            else
                Debug.LogError("No mission found for the specified enclosure/unlocked animal type!");

            return false;
        }

        public bool StartMission(IPlayer player, EnclosureRecord enclosureRecord, MissionSettings missionSettings, Action<MissionRecord, MissionAcceptResult> onAcceptedMission = null)
        {
            AnimalType animalTypeMask = player.Record.UnlockedAnimalTypes & enclosureRecord.AnimalType;

            // Satisfaction is rolled once per mission, and the same attributes object is handed to
            // every animal created below.
            var attributes = new AnimalAttributes() { satisfaction = missionSettings.Satisfaction.RandomRange(true) };

            var animalRecords = new List<AnimalRecord>();
            int amount = missionSettings.NumAnimals.RandomRange(false);
            for (int i = 0; i < amount; i++)
            {
                // A null result logs an error and skips that slot, so fewer animals than rolled
                // may be created.
                var animalSettings = missionSettings.GetRandomAnimal(player, animalTypeMask);

                if (animalSettings)
                {
                    Gender gender = ELBEROTools.GetRandomEnumValue(missionSettings.Gender);

                    string animalName = missionSettings.RandomAnimalName ? AnimalSettings.GetRandomAnimalName(animalSettings.Type, gender) : missionSettings.AnimalName;

                    // With random names, a name that matches an earlier animal of this mission,
                    // ignoring case, is rerolled up to ten times; after that the duplicate is
                    // kept.
                    const int MAX_UNIQUE_ANIMAL_NAME_TRIES = 10;
                    for (int j = MAX_UNIQUE_ANIMAL_NAME_TRIES; missionSettings.RandomAnimalName && j > 0
                        && animalRecords.Find((ar) => ar.RawName.EqualsIgnoreCase(animalName)) != null; j--)
                    {
                        animalName = AnimalSettings.GetRandomAnimalName(animalSettings.Type, gender);
                    }

                    var animalRecord = new AnimalRecord(animalSettings, animalName, gender, attributes);
                    animalRecords.Add(animalRecord);
                }
                else
                    Debug.LogError("No animal available!");
            }

            if (animalRecords.Count > 0)
                return StartMissionWithAnimal(player, missionSettings, enclosureRecord, animalRecords, onAcceptedMission);
            else
                Debug.LogError("No animal available!");

            return false;
        }

        /// <summary>
        /// Generates the owner and the new owner, whose name generation also receives the first
        /// owner's name. It then rolls the duration and links every animal back to the mission
        /// before offering it.
        /// </summary>
        public bool StartMissionWithAnimal(IPlayer player, MissionSettings missionSettings, EnclosureRecord enclosureRecord, List<AnimalRecord> animalRecords, Action<MissionRecord, MissionAcceptResult> onAcceptedMission = null)
        {
            //owner missionRecord
            OwnerSettings ownerSettings = missionSettings.GetOwner();
            var owner = new OwnerRecord(ownerSettings, missionSettings.GetOwnerName(ownerSettings));

            OwnerSettings newOwnerSettings = missionSettings.GetNewOwner(ownerSettings);
            var newOwner = new OwnerRecord(newOwnerSettings, missionSettings.GetNewOwnerName(newOwnerSettings, owner.Name));

            int duration = missionSettings.Duration.RandomRange(true);

            var missionRecord = new MissionRecord(missionSettings, enclosureRecord, animalRecords, owner, newOwner, duration);
            if(missionRecord)
            {
                missionRecord.ForEachAnimal((animalRecord) => animalRecord.Mission = missionRecord);
                return StartMission(player, missionRecord, onAcceptedMission);
            }
            return false;
        }

        /// <summary>
        /// Wraps the callback so it also receives the mission record; the return value comes
        /// straight from TryAcceptMission.
        /// </summary>
        public bool StartMission(IPlayer player, MissionRecord missionRecord, Action<MissionRecord, MissionAcceptResult> onAcceptedMission = null)
        {
            return player.TryAcceptMission(missionRecord, (result) => {
                if(onAcceptedMission != null)
                    onAcceptedMission(missionRecord, result);
            });
        }

        /// <summary>
        /// Consumes the given list: each pass takes the first enclosure off it and requests a
        /// random mission there. When the request succeeds, the coroutine yields one frame at a
        /// time until the accept callback clears the flag, so only one offer is pending at a time.
        /// A failed request moves straight on to the next enclosure.
        /// </summary>
        public IEnumerator StartMissions(IPlayer player, List<EnclosureRecord> enclosures, Action onCompleted = null)
        {
            while(enclosures.Count > 0)
            {
                var enclosureRecord = enclosures.FirstOrDefault();
                enclosures.Remove(enclosureRecord);
                bool isWaitingForMissionAccept = true;

                bool missionStartRequested = StartRandomMission(player, enclosureRecord, delegate(MissionRecord missionRecord, MissionAcceptResult result)
                {
                    if (result == MissionAcceptResult.Accepted)
                        enclosures.Remove(enclosureRecord);

                    isWaitingForMissionAccept = false;
                });
                if(missionStartRequested)
                {
                    while (isWaitingForMissionAccept)
                        yield return null;
                }
            }

            if(onCompleted != null)
                onCompleted();

            yield break;
        }

        #endregion

        public static void OnDayCycled(IPlayer player)
        {
            if (StartMissionsOnDayCycle)
            {
                var enclosures = new List<EnclosureRecord>();
                player.Record.Buildings.FindAllEnclosures(enclosures, (e) => e.IsEmpty && e.IsUnlocked);
                enclosures.Shuffle();

                int totalEnclosures = BuildingManager.CountAllEnclosure((e) => e.IsUnlocked);
                int enclosuresWithMission = BuildingManager.CountAllEnclosure((e) => e.IsUnlocked && !e.IsEmpty);

                // Each pass rolls once, with a chance of 1 minus the square of the filled share;
                // the share grows after every pass as if the previous enclosure had received a
                // mission. With 4 unlocked enclosures and 2 filled, the chances are 1 - 0.5² =
                // 0.75, then 1 - 0.75² = 0.4375. A failed roll drops the front entry of the
                // shuffled list.
                int missionStarts = enclosures.Count;
                while(--missionStarts >= 0)
                {
                    float agentFactor = (float)enclosuresWithMission / totalEnclosures;
                    float missionChance = 1f - agentFactor * agentFactor;
                    if (UnityEngine.Random.value >= missionChance)
                        enclosures.RemoveAt(0);

                    enclosuresWithMission++;
                }

                // The remaining enclosures go to StartMissions, whose completion callback requests
                // a review on every tenth day (10, 20, ...).
                Instance.StartMissions(player, enclosures, () =>
                    {
                        if (player.Record.Days % 10 == 0)
                            LocalPlayer.ReviewRequest();
                    }).Create();
            }
        }
    }
}
