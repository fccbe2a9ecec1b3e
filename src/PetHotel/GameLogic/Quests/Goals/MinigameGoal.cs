/*
 * Goal asset naming one minigame's settings and an animal-type mask, tracked by a
 * MinigameGoalController over a plain QuestGoalRecord.
 */
using UnityEngine;
using System;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Minigame")]
    sealed public class MinigameGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Set only through serialization, so a goal left unassigned in the editor returns null
        /// from Minigame.
        /// </summary>
        [SerializeField]
        #pragma warning disable
        private MinigameSettings minigame;
        #pragma warning restore

        [SerializeField, EnumFlagMask]
        private AnimalType type = AnimalType.All;

        public MinigameSettings Minigame {
            get { return minigame; }
        }

        public AnimalType Type {
            get { return this.type; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new MinigameGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored, and the record holds no minigame-specific state.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
