/*
 * Compares the local player's recorded days with the days field using the chosen comparer, which
 * defaults to GreaterOrEqual.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Player 
{
    [AddComponentMenu("PetHotel/Shared/Player/Number of Days Played")]
    public sealed class NumDaysPlayed : AbstractSharedCondition
    {
        /// <summary>
        /// A float, so fractional day counts can be entered.
        /// </summary>
        [SerializeField]
        private float days;

        [SerializeField]
        private Comparer comparer = Comparer.GreaterOrEqual;

        public override bool Validate ()
        {
            return LocalPlayer.Instance.Record.Days.CompareFloat (days, comparer);
        }
    }
}
