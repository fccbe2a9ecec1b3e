using PetHotel.GameLogic.Items;

namespace PetHotel.Events.Player.Inventory
{
    /// <summary>
    /// Fires when a player removes an item from the inventory
    /// </summary>
    public sealed class ItemRemovedEvent : AbstractInventoryEvent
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
