/*
 * Pooled message for one quest event: the goal type that sent it, an amount, and named parameters
 * that goal controllers read back, such as "record". Create takes an instance from the pool and
 * fills it, and OnReturnedToPool resets it for the next use.
 */
using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Quests
{
    public class QuestProgress : IPoolObject
    {
        /// <summary>
        /// The goal type reporting progress.
        /// </summary>
        Type goalType;
        int progress = 0;

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public Type GoalType
        {
            get { return this.goalType; }
        }

        public int Progress
        {
            get { return this.progress; }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            value = default(T);
            object o;
            if (parameters.TryGetValue(key, out o))
            {
                // A stored value of another type makes this direct cast throw
                // InvalidCastException.
                value = (T)o;
                return true;
            }
            return false;
        }

        public QuestProgress AddParameter(string key, object value)
        {
            // Dictionary.Add throws on a repeated key, so each name can be added only once per
            // event.
            parameters.Add(key, value);
            return this;
        }

        public void OnReturnedToPool()
        {
            goalType = null;
            parameters.Clear();
            progress = 0;
        }

        static public QuestProgress Create<T>(int progress) where T : AbstractQuestGoal
        {
            var pool = ObjectPoolManager.CreateObject<QuestProgress>();
            pool.goalType = typeof(T);
            // Clears again in case a pooled instance comes back with parameters still set.
            pool.parameters.Clear();
            pool.progress = progress;
            return pool;
        }
    }
}
