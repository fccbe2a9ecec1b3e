/*
 * On entering its state, stops all running minigames through the runtime manager. It does not
 * clear IsFinished, so the state is not held.
 */
using PetHotel.GameLogic.Minigames;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Minigames
{
    [AddComponentMenu("PetHotel/Shared/Minigames/Exit All Minigames")]
    public sealed class ExitAllMinigames : AbstractSharedAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            MinigameRuntimeManager.StopAllMinigames();
        }
    }
}
