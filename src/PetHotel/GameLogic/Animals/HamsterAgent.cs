/*
 * Hamster agent whose behaviour all comes from AbstractRodentAgent.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/HamsterAgent")]
	public sealed class HamsterAgent : AbstractRodentAgent { }
}
