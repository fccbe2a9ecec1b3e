/*
 * Decides whether an interaction QuestProgress advances an InteractionGoal by checking the
 * interacted asset's name against the goal's allowed names.
 */
using UnityEngine;

using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class InteractionGoalController : AbstractQuestGoalController<QuestGoalRecord, InteractionGoal>
    {
        public InteractionGoalController(QuestRecord questRecord, InteractionGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord) {}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                InteractableObjectSettings progressRecord;
                progress.TryGetValue("asset", out progressRecord);
                
                // Matching uses the Unity object name of the "asset" settings. An empty
                // ObjectNames list accepts any interaction.
                result &= questGoal.ObjectNames.Count == 0 || questGoal.ObjectNames.Contains(progressRecord.name);
            }

            return result;
        }
    }
}
