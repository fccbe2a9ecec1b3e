/*
 * Base asset for quest goals: each subclass pairs a record factory with a controller factory, and
 * QuestController feeds the loaded or newly created record back into CreateController.
 */
using UnityEngine;
using elbeRo.Database;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Goals
{
    [DisallowMultipleComponent(typeof(AbstractQuestGoal))]
    abstract public class AbstractQuestGoal : IdAsset
    {
        [SerializeField, HideInInspector]
        private QuestSettings quest;

        [SerializeField]
        private int value = 1;

        public int Value
        {
            get { return value; }
        }

        public QuestSettings Quest
        {
            get { return quest; }
        }

        /// <summary>
        /// Subclasses that override this must call the base to keep the asset hidden.
        /// </summary>
        protected virtual void OnEnable()
        {
            hideFlags = HideFlags.HideInHierarchy;
        }

        public abstract IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record);

        public abstract QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0);

        /// <summary>
        /// Defaults to valid; QuestSettings.GetIsValid needs every goal to return true.
        /// </summary>
        public virtual bool GetIsValid()
        {
            return true;
        }
    }
}
