/*
 * Building event that also carries the UpgradeStateRecord, clearing that record before the base
 * clears the building on pooling.
 */
using PetHotel.GameLogic.World.Buildings.Statemachine;

namespace PetHotel.Events.World
{
    public sealed class BuildingUpgradeEvent : AbstractBuildingEvent
    {
        #region CODE

        public UpgradeStateRecord Upgrade { get; set; }


        public override void OnReturnedToPool()
        {
            Upgrade = null;
            base.OnReturnedToPool();
        }      

        #endregion
    }
}
