/*
 * Supplies a string placeholder value: the stored text when constant, otherwise a property read
 * from the goal record or the goal.
 */
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Tokens
{
    public sealed class StringToken : AbstractToken
    {
        [SerializeField]
        private string value;

        public override string GetValue(QuestGoalRecord record)
        {
            return constant ? value : GetPropertyValue(record);
        }
    }
}
