/*
 * Decides whether a player-level QuestProgress advances a PlayerGoal by comparing the trigger it
 * carries with the goal's trigger.
 */
using UnityEngine;

using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class PlayerGoalController : AbstractQuestGoalController<QuestGoalRecord, PlayerGoal>
    {
        public PlayerGoalController(QuestRecord questRecord, PlayerGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord){}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                PlayerGoal.TriggerType progressRecord;
                progress.TryGetValue("trigger", out progressRecord);

                // Beyond the goal type match, the only condition is that the "trigger" value
                // equals the goal's TriggerType value.
                result &= progressRecord == questGoal.Trigger;
            }

            return result;
        }
    }
}
