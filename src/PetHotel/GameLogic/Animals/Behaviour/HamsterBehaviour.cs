/*
 * Hamster behaviour holding only the rodent eyes and main textures.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Hamster Behaviour")]
	public sealed class HamsterBehaviour : AbstractRodentBehaviour
	{

	}
}
