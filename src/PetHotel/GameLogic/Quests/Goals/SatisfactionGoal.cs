/*
 * Goal asset holding the minimum average satisfaction, 0 to 4, that an enclosure must reach. It
 * creates a SatisfactionGoalRecord that remembers which enclosures have already counted.
 */
using UnityEngine;
using System;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Satisfaction")]
    sealed public class SatisfactionGoal : AbstractQuestGoal
    {
        [SerializeField, Range(0, 4)]
        private int satisfaction = 3;

        public int Satisfaction
        {
            get { return this.satisfaction; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            // The record must come from CreateRecord, because any other record type becomes null
            // through the as cast.
            return new SatisfactionGoalController(questRecord, this, record as SatisfactionGoalRecord);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new SatisfactionGoalRecord(questRecord, this);
        }
    }
}
