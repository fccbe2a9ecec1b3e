/*
 * Dog behaviour that adds nothing beyond the base main texture.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Dog Behaviour")]
	public sealed class DogBehaviour : AbstractAnimalBehaviour { }
}
