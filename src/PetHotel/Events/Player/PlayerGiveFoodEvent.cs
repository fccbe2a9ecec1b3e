/*
 * Player event naming the enclosure given food, which clears its enclosure first and then lets the
 * base clear the player.
 */
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.Events.Player
{
    public sealed class PlayerGiveFoodEvent : AbstractPlayerEvent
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
