/*
 * Passes when the local player has a record for the configured building and that record's current
 * level, compared with level by the chosen comparer, holds; a missing record makes it fail.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals
{
    [AddComponentMenu("PetHotel/Shared/Building/Compare Level")]
    public sealed class CompareLevel : AbstractSharedCondition
    {
        [SerializeField]
        private BuildingSettings building;

        [SerializeField]
        private int level = 1;

        /// <summary>
        /// Defaults to GreaterOrEqual.
        /// </summary>
        [SerializeField]
        private Comparer comparer = Comparer.GreaterOrEqual;

        public override bool Validate ()
        {
            // find building
            BuildingRecord buildingRecord = LocalPlayer.Instance.Record.Buildings.FindFirst (r => r.Settings == building);
            return buildingRecord && buildingRecord.GetCurrentLevel ().CompareFloat (level, comparer);
        }
    }
}
