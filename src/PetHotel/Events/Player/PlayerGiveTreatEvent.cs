/*
 * Player event naming the animal given a treat, which clears both animal and player references
 * when pooled.
 */
using PetHotel.GameLogic.Animals;

namespace PetHotel.Events.Player
{
    public sealed class PlayerGiveTreatEvent : AbstractPlayerEvent
    {
        #region CODE

        public AnimalRecord Animal { get; set; }


        public override void OnReturnedToPool()
        {
            Animal = null;
            base.OnReturnedToPool();
        }

        #endregion
    }
}
