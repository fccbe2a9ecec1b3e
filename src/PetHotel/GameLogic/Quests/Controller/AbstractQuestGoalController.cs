/*
 * Provides the shared base for quest goal controllers, each holding one quest, one of its goals
 * and that goal's progress record. CheckProgressEvent first matches a QuestProgress by goal type,
 * and each subclass narrows it with the parameters it expects.
 */
using UnityEngine;

using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Quests.Controller
{
    public abstract class AbstractQuestGoalController<TGoalRecord,TGoal> : IQuestGoalController
        where TGoalRecord : QuestGoalRecord
        where TGoal : AbstractQuestGoal
    {
        protected QuestRecord questRecord;
        protected TGoalRecord questGoalRecord;
        protected TGoal questGoal;

        public AbstractQuestGoalController(QuestRecord questRecord, TGoal questGoal, TGoalRecord questGoalRecord)
        {
            this.questRecord = questRecord;
            this.questGoalRecord = questGoalRecord;
            this.questGoal = questGoal;
        }

        public QuestGoalRecord Record { get { return questGoalRecord; } }

        public virtual bool CheckProgressEvent(QuestProgress progress)
        {
            // Matches when the progress was created for the goal's runtime type or a base of it.
            // QuestProgress.Create<MissionGoal> therefore reaches controllers whose goal is a
            // MissionGoal or a subclass.
            return progress.GoalType.IsAssignableFrom(questGoal.GetType());
        }
    }
}
