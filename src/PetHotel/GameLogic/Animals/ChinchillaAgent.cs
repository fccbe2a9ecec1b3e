/*
 * Chinchilla agent whose behaviour all comes from AbstractRodentAgent.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/Chinchilla Agent")]
	public sealed class ChinchillaAgent : AbstractRodentAgent { }
}
