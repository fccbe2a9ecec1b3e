/*
 * Passes when the running minigame's settings id equals the configured minigame's id.
 */
using UnityEngine;
using PetHotel.GameLogic.Minigames;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Minigames
{
    [AddComponentMenu("PetHotel/Shared/Minigame/Is Minigame Running")]
    public sealed class IsMinigameRunning : AbstractSharedCondition
    {
        [SerializeField]
        private MinigameSettings minigame;
        
        public override bool Validate ()
        {
            // With no minigame configured, it passes only while no minigame runs; if only one of
            // the two is present, it fails.
            if (minigame && MinigameRuntimeManager.Current) {
                return MinigameRuntimeManager.Current.MinigameSettingsInstance.Id == minigame.Id;
			} else if (!minigame && !MinigameRuntimeManager.Current) {
				return true;
            } else {
                return false;
            }
        }
    }
}
