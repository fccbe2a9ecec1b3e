/*
 * Decides whether a collectible-related QuestProgress advances a CollectibleGoal by comparing the
 * collected item's settings with the goal's item list.
 */
using UnityEngine;

using elbeRo.Serialization;

using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class CollectibleGoalController : AbstractQuestGoalController<QuestGoalRecord, CollectibleGoal>
    {
        public CollectibleGoalController(QuestRecord questRecord, CollectibleGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord){}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                CollectibleRecord progressRecord;
                progress.TryGetValue("item", out progressRecord);
                
                // An empty Items list accepts any progress, even one without an "item" parameter.
                // Otherwise the "item" collectible must be present and its item settings must
                // appear in the list.
                result &= questGoal.Items.Count == 0 || 
                            (progressRecord && questGoal.Items.Contains(progressRecord.ItemRecord.ItemSettings));
            }

            return result;
        }
    }
}
