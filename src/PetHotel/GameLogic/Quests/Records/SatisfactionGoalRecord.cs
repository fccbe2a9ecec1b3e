/*
 * A quest goal record that also keeps references to enclosures, one per distinct enclosure added,
 * so the goal can tell which enclosures it has already counted.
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
    public sealed class SatisfactionGoalRecord : QuestGoalRecord
    {
        private List<EnclosureRecordRef> enclosures = new List<EnclosureRecordRef>();

        public SatisfactionGoalRecord(QuestRecord quest, SatisfactionGoal goal) : base(quest, goal)
        {
        }

        public bool AddEnclosure(EnclosureRecord enclosure)
        {
            // Membership is checked by record, so adding the same enclosure twice stores it only
            // once.
            if (!ContainsEnclosure(enclosure))
            {
                enclosures.Add(new EnclosureRecordRef(enclosure));
            }
            return false;
        }

        public bool ContainsEnclosure(EnclosureRecord enclosure)
        {
            // Resolves each stored reference and compares its record with the given one.
            return enclosures.Exists(e => e.Record == enclosure);
        }
    }
}
