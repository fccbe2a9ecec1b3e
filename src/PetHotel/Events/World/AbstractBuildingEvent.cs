/*
 * Base for building events, holding a BuildingRecord that is cleared after the base reset when
 * pooled.
 */
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.Events.World
{
    public abstract class AbstractBuildingEvent : GameEvent
    {
        #region CODE

        public BuildingRecord Building { get; set; }


        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Building = null;
        }

        #endregion
    }
}
