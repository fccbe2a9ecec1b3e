/*
 * Decides whether a minigame QuestProgress advances a MinigameGoal by checking which minigame ran
 * and, when it targeted an animal, that animal's type.
 */
using UnityEngine;

using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Minigames.Statemachine;
using PetHotel.GameLogic.Animals;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class MinigameGoalController : AbstractQuestGoalController<QuestGoalRecord, MinigameGoal>
    {
        public MinigameGoalController(QuestRecord questRecord, MinigameGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord){}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                MinigameRuntime progressRecord;
                progress.TryGetValue("runtime", out progressRecord);

                if (progressRecord)
                {
                    // A goal without a specific Minigame accepts any run; otherwise the runtime's
                    // settings Id must equal the goal's.
                    result &= (this.questGoal.Minigame == null || progressRecord.MinigameSettingsInstance.Id.Equals(this.questGoal.Minigame.Id));

                    AnimalController controller = progressRecord.Target as AnimalController;
                    // The animal type check applies only when the minigame's target is an
                    // AnimalController; other targets skip it.
                    if (controller)
                    {
                        result &= !((controller.AnimalRecord.Settings.Type & (questGoal.Type)) == 0);
                    }
                }
                else
                {
                    // Progress without a runtime can only satisfy goals that name no specific
                    // minigame.
                    result &= (this.questGoal.Minigame == null);
                }
            }

            return result;
        }
    }
}
