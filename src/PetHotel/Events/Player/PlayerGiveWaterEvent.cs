/*
 * Player event naming the enclosure given water, which clears the enclosure and then lets the base
 * clear the player on pooling.
 */
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.Events.Player
{
    public sealed class PlayerGiveWaterEvent : AbstractPlayerEvent
    {
        #region CODE

        public EnclosureRecord Enclosure { get; set; }


        public override void OnReturnedToPool()
        {
            Enclosure = null;
            base.OnReturnedToPool();
        }

        #endregion
    }
}
