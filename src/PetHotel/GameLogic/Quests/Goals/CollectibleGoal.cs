/*
 * Goal asset naming a list of item settings, tracked by a CollectibleGoalController over a plain
 * QuestGoalRecord.
 */
using UnityEngine;
using System.Collections.Generic;
using elbeRo;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Items;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Collectible")]
    sealed public class CollectibleGoal : AbstractQuestGoal
    {
        [SerializeField, VerifyContiguous]
        private List<ItemSettings> items;

        public List<ItemSettings> Items
        {
            // Returns the serialized list itself, so changes made through it alter the asset.
            get { return this.items; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new CollectibleGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored, and the record carries no goal-specific state.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
