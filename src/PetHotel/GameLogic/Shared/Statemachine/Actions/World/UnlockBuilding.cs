/*
 * On state entry, finds the local player's building record whose settings match the configured
 * building and sets its unlocked flag to the configured value; if no record matches, nothing
 * happens.
 */
using UnityEngine;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
    [AddComponentMenu("PetHotel/Shared/World/Unlock Building")]
    public sealed class UnlockBuilding : AbstractSharedAction
    {
        [SerializeField]
        private BuildingSettings building;

        [SerializeField]
        private bool unlocked = true;

        public override void OnStateEnter ()
        {
            base.OnStateEnter ();

            // find building
            BuildingRecord buildingRecord = LocalPlayer.Instance.Record.Buildings.FindFirst (b => b.Settings == building);
            if (buildingRecord) {
                buildingRecord.IsUnlocked = unlocked;
            }
        }
    }
}
