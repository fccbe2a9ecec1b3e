/*
 * Base for player events, clearing the IPlayer reference whenever the event returns to its pool.
 */
using PetHotel.GameLogic.Player;

namespace PetHotel.Events.Player
{
    public abstract class AbstractPlayerEvent : GameEvent
    {
        #region CODE

        public IPlayer Player { get; set; }


        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Player = null;
        }

        #endregion
    }
}
