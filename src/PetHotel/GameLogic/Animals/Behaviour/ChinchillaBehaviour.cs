/*
 * Chinchilla behaviour holding only the rodent eyes and main textures.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Chinchilla Behaviour")]
	public sealed class ChinchillaBehaviour : AbstractRodentBehaviour
	{

	}
}
