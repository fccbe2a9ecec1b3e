/*
 * Goal asset pairing an animal-type mask with one of four care triggers, handled by an
 * EnclosureGoalController over a plain QuestGoalRecord.
 */
using System;
using UnityEngine;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Enclosure")]
    sealed public class EnclosureGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Defaults to AnimalType.All, so a goal left unedited applies to every animal type.
        /// </summary>
        [SerializeField, EnumFlagMask]
        private AnimalType type = AnimalType.All;

        [SerializeField, StringPopup("food", "water", "clean", "treat")]
        private string trigger = "food";

        public string Trigger
        {
            get { return this.trigger; }
        }

        public AnimalType Type
        {
            get { return this.type; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new EnclosureGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored, and a plain QuestGoalRecord is created because this goal
        /// keeps no extra state.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
