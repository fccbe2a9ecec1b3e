/*
 * Accepts a satisfaction progress event only when the event names an enclosure that this goal has
 * not counted yet and whose average satisfaction reaches the goal's threshold. It then records
 * that enclosure so the enclosure cannot count twice.
 */
using UnityEngine;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class SatisfactionGoalController : AbstractQuestGoalController<SatisfactionGoalRecord, SatisfactionGoal>
    {
        public SatisfactionGoalController(QuestRecord questRecord, SatisfactionGoal questGoal, SatisfactionGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        /// <inheritdoc />
        override public bool CheckProgressEvent(QuestProgress progress)
        {
            // Only events that pass the base check go on to the enclosure tests.
            var result = base.CheckProgressEvent(progress);
            if (result)
            {
                var record = default(EnclosureRecord);
                // A missing "record" parameter leaves record at its default, so the test below
                // rejects the event.
                progress.TryGetValue("record", out record);
                if (record && !questGoalRecord.ContainsEnclosure(record))
                {
                    // The negated less-than test means the average must reach the threshold: with
                    // Satisfaction 3, an average of 2 fails and an average of 3 or more passes.
                    result &= record && !(record.GetAverageSatisfaction() < questGoal.Satisfaction);
                    if (result)
                    {
                        questGoalRecord.AddEnclosure(record);
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
