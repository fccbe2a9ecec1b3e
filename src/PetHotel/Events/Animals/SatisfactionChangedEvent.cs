/*
 * Animal event carrying no data beyond the inherited animal reference.
 */
using PetHotel.GameLogic.Animals;

namespace PetHotel.Events.Animals
{
    public sealed class SatisfactionChangedEvent : AbstractAnimalEvent
    {
    }
}
