/*
 * Building event with no data beyond the inherited building reference.
 */
namespace PetHotel.Events.World
{
    public sealed class BuildingUnlockEvent : AbstractBuildingEvent
    {
        #region CODE

        #endregion
    }
}
