/*
 * Inventory event that also carries the added ItemRecord, which is cleared before the base reset
 * on return to pool.
 */
using PetHotel.GameLogic.Items;

namespace PetHotel.Events.Player.Inventory
{
    public sealed class ItemAddedEvent : AbstractInventoryEvent
    {
        #region CODE

        public ItemRecord Item { get; set; }


        public override void OnReturnedToPool()
        {
            Item = null;
            base.OnReturnedToPool();
        }

        #endregion
    }
}
