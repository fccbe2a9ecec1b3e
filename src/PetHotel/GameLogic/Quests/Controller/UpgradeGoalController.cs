/*
 * Accepts an upgrade progress event only for a building that this goal has not counted yet, whose
 * animal type matches the goal (a Type of 0 accepts any) and whose current level meets the target.
 * It then adds the building to the goal record.
 */
using System;
using UnityEngine;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class UpgradeGoalController : AbstractQuestGoalController<UpgradeGoalRecord, UpgradeGoal>
    {
        public UpgradeGoalController(QuestRecord questRecord, UpgradeGoal questGoal, UpgradeGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        /// <inheritdoc />
        override public bool CheckProgressEvent(QuestProgress progress)
        {
            var result = base.CheckProgressEvent(progress);
            if (result)
            {
                var record = default(BuildingRecord);
                progress.TryGetValue("record", out record);
                if (record && !questGoalRecord.ContainsBuilding(record))
                {
                    // filter valid by type
                    result &= (questGoal.Type == 0) || (record && ((record.Settings.AnimalType & questGoal.Type) != 0));
                    // Filter by target level
                    var level = record.GetCurrentLevel();
                    // A TargetLevel of 0 skips the level test; with TargetLevel 3, a building at
                    // level 2 is rejected and one at level 3 or above passes.
                    result &= questGoal.TargetLevel == 0 || !(level < questGoal.TargetLevel);

                    if (result)
                    {
                        // Only buildings that pass both filters are stored, so a rejected building
                        // can still count on a later event.
                        questGoalRecord.AddBuilding(record);
                    }
                }
                else
                {
                    // A missing or already counted building rejects the event even though the base
                    // check passed.
                    result = false;
                }
            }
            return result;
        }
    }
}
