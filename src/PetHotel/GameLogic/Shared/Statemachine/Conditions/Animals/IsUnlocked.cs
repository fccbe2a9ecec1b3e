/*
 * Passes when the configured building's record exists and its unlocked flag equals the unlocked
 * field; with no record it fails for either setting.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals
{
    [AddComponentMenu("PetHotel/Shared/Building/Is Unlocked")]
    public sealed class IsUnlocked : AbstractSharedCondition
    {
        [SerializeField]
        private BuildingSettings building;

        /// <summary>
        /// Defaults to false, so the condition checks for a locked building unless changed.
        /// </summary>
        [SerializeField]
        private bool unlocked;
        
        public override bool Validate ()
        {
            // find building
            BuildingRecord buildingRecord = LocalPlayer.Instance.Record.Buildings.FindFirst (r => r.Settings == building);
            return buildingRecord && buildingRecord.IsUnlocked == unlocked;
        }
    }
}
