/*
 * Goal asset matching mission events by an animal-type mask and one of the accept, deny or finish
 * triggers, tracked by a MissionGoalController over a plain QuestGoalRecord.
 */
using UnityEngine;
using System;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Mission")]
    sealed public class MissionGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Has no initializer, so it starts as the zero mask rather than AnimalType.All as the
        /// enclosure, interaction and minigame goals do.
        /// </summary>
        [SerializeField, EnumFlagMask]
        private AnimalType type;

        [SerializeField, StringPopup("accept", "deny", "finish")]
        private string trigger = "finish";

        public AnimalType Type {
            get { return this.type; }
        }

        public string Trigger
        {
            get { return this.trigger; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new MissionGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
