/*
 * A quest goal record that also keeps references to buildings, one per distinct building added, so
 * the goal can tell which buildings it has already counted.
 */
using PetHotel.Database;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PetHotel.GameLogic.Quests.Records
{
    [Serializable]
    [DataContract]
    public sealed class UpgradeGoalRecord : QuestGoalRecord
    {
        private List<BuildingRecordRef> buildings = new List<BuildingRecordRef>();

        public UpgradeGoalRecord(QuestRecord quest, UpgradeGoal goal) : base(quest, goal)
        {
        }

        public bool AddBuilding(BuildingRecord building)
        {
            // A building already in the list is not added again, so the list holds no duplicates.
            if (!ContainsBuilding(building))
            {
                buildings.Add(new BuildingRecordRef(building));
            }
            return false;
        }

        public bool ContainsBuilding(BuildingRecord building)
        {
            // Resolves each stored reference and compares its record with the given building.
            return buildings.Exists(b => b.Record == building);
        }
    }
}
