/*
 * Decides whether a QuestProgress about an enclosure advances an EnclosureGoal, using the
 * enclosure's animal type and an optional trigger string.
 */
using UnityEngine;


using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class EnclosureGoalController : AbstractQuestGoalController<QuestGoalRecord, EnclosureGoal>
    {
        public EnclosureGoalController(QuestRecord questRecord, EnclosureGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord) {}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                EnclosureRecord progressRecord;
                progress.TryGetValue("record", out progressRecord);
                
                // The enclosure's AnimalType must share at least one flag with the goal's Type; a
                // goal Type of 0 shares none and so rejects every enclosure.
                result &= !((progressRecord.AnimalType & (questGoal.Type)) == 0);

                string trigger;
                // A goal with a null or empty Trigger ignores the progress trigger. Otherwise the
                // progress must carry an equal "trigger" string.
                result &= (progress.TryGetValue("trigger", out trigger) && trigger.Equals(questGoal.Trigger)) //trigger checking
                            || string.IsNullOrEmpty(questGoal.Trigger); //if not trigger is relevant we ignore this
            }

            return result;
        }
    }
}
