/*
 * Goal asset holding a list of object names and an animal-type mask, tracked by an
 * InteractionGoalController over a plain QuestGoalRecord.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Interaction")]
    sealed public class InteractionGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Filled only by Unity serialization; nothing in this class creates the list.
        /// </summary>
        [SerializeField]
        #pragma warning disable
        private List<string> objectName;
        #pragma warning restore

        /// <summary>
        /// Defaults to AnimalType.All, so a goal left unedited covers every animal type.
        /// </summary>
        [SerializeField, EnumFlagMask]
        private AnimalType type = AnimalType.All;

        /// <summary>
        /// Get object names strings
        /// </summary>
        public List<string> ObjectNames {
            // Hands out the serialized list itself, not a copy.
            get { return this.objectName; }
        }

        public AnimalType Type {
            get { return this.type; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new InteractionGoalController(questRecord, this, record);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
