/*
 * Rat behaviour holding only the rodent eyes and main textures.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Rat Behaviour")]
	public sealed class RatBehaviour : AbstractRodentBehaviour
	{

	}
}
