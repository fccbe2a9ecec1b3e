/*
 * Decides whether a mission QuestProgress, such as those PlayerRecord reports when a mission is
 * accepted or finished, advances a MissionGoal by animal type and trigger.
 */
using UnityEngine;

using elbeRo.Serialization;


using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class MissionGoalController : AbstractQuestGoalController<QuestGoalRecord, MissionGoal>
    {
        public MissionGoalController(QuestRecord questRecord, MissionGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord){}

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                MissionRecord progressRecord;
                progress.TryGetValue("record", out progressRecord);

                // A goal Type of 0 accepts any mission. Otherwise the "record" mission must exist
                // and its enclosure's building AnimalType must share a flag with the goal's Type.
                result &= questGoal.Type == 0 || 
                            (progressRecord && 
                                ((progressRecord.Enclosure.BuildingRecord.Settings.AnimalType & questGoal.Type) 
                                    != (Animals.AnimalType)0));

                string trigger;
                // The trigger values come from PlayerRecord. A goal with Trigger "finish" matches
                // progress from RemoveMission but not the "accept" progress from AddMission, and
                // an empty Trigger matches both.
                result &= (progress.TryGetValue("trigger", out trigger) && trigger.Equals(questGoal.Trigger)) //trigger checking
                            || string.IsNullOrEmpty(questGoal.Trigger); //if not trigger is relevant we ignore this
            }

            return result;
        }
    }
}
