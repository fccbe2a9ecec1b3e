/*
 * Passes when the building record's unlock flag equals the configured value, so setting unlocked
 * to false tests for a locked building.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Conditions
{
    using UnityEngine;

    [AddComponentMenu("PetHotel/Is Building Unlocked")]
    public class IsBuildingUnlocked : AbstractCondition
    {
        [SerializeField]
        [HideInInspector]
        bool unlocked = true;

        public override bool Validate()
        {
            var runtime = Runtime;
            return runtime.Record.IsUnlocked == unlocked;
        }
    }
}
