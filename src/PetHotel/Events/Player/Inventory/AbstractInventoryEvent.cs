/*
 * Inventory-related player record event that adds no members to PlayerRecordEvent.
 */
namespace PetHotel.Events.Player.Inventory
{
    public abstract class AbstractInventoryEvent : PlayerRecordEvent
    {
        #region CODE

        #endregion
    }
}
