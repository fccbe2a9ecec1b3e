/*
 * Item component that holds which animal types, as a flag mask, a food item applies to.
 */
using elbeRo;
using PetHotel.GameLogic.Animals;
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [AddComponentMenu("Food")]
    public sealed class FoodComponent : AbstractItemComponent
    {
        [SerializeField]
        [EnumFlagMask]
        [VerifyNotNull]
        private AnimalType animalType;

        public AnimalType AnimalType { get { return this.animalType; } }
    }
}
