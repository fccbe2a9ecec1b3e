/*
 * Goal asset whose trigger selects one player-level event kind, such as credit changes or the
 * daily spin. It is tracked by a PlayerGoalController over a plain QuestGoalRecord.
 */
using UnityEngine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Controller;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Player")]
    sealed public class PlayerGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Unity serializes enum fields by their integer value, so inserting or reordering members
        /// changes the trigger of existing goal assets.
        /// </summary>
        public enum TriggerType
        {
            AddCredits,
            RemoveCredits,
            MissionReward,
            DailySpin,
            DayCycle
        }

        [SerializeField]
        private TriggerType trigger;

        public TriggerType Trigger
        {
            get { return this.trigger; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new PlayerGoalController(questRecord, this, record);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
