/*
 * Supplies an integer placeholder value: the stored number when constant, otherwise a property
 * read from the goal record or the goal.
 */
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Tokens
{
    public sealed class IntToken : AbstractToken
    {
        [SerializeField]
        private int value;

        public override string GetValue(QuestGoalRecord record)
        {
            return constant ? value.ToString() : GetPropertyValue(record);
        }
    }
}
