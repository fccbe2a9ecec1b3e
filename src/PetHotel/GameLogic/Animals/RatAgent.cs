/*
 * Rat agent whose behaviour all comes from AbstractRodentAgent.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/Rat Agent")]
	public sealed class RatAgent : AbstractRodentAgent { }
}
