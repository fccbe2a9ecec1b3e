/*
 * Compares the local player's collected item count with items using the chosen comparer; the
 * defaults are 1 and GreaterOrEqual.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Player 
{
    [AddComponentMenu("PetHotel/Shared/Player/Number of Items Collected")]
    public sealed class NumItemsPicked : AbstractSharedCondition
    {
        [SerializeField]
        private int items = 1;

        [SerializeField]
        private Comparer comparer = Comparer.GreaterOrEqual;

        public override bool Validate ()
        {
            // The int target is passed to CompareFloat.
            return LocalPlayer.Instance.Record.NumCollectedItems.CompareFloat(items, comparer);
        }
    }
}
