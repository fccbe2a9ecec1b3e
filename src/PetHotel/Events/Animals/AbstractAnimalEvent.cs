/*
 * Base for events about one animal, dropping its AnimalRecord reference when the event returns to
 * the pool.
 */
using PetHotel.GameLogic.Animals;

namespace PetHotel.Events.Animals
{
    public abstract class AbstractAnimalEvent : GameEvent
    {
        #region CODE

        public AnimalRecord Animal { get; set; }


        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Animal = null;
        }

        #endregion
    }
}
