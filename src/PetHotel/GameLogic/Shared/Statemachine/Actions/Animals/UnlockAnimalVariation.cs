/*
 * On entering its state, passes the configured array of animal settings to the local player's
 * record to unlock them. It does not clear IsFinished, so the state is not held.
 */
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Animals
{
    [AddComponentMenu("PetHotel/Shared/Animals/Unlock Variation")]
    public sealed class UnlockAnimalVariation : AbstractSharedAction
    {
        [SerializeField]
        private AnimalSettings[] animals;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            LocalPlayer.Instance.Record.UnlockAnimals(animals);
        }
    }
}
