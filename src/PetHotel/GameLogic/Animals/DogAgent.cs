/*
 * Dog agent holding inspector-assigned sounds for the ball, rope and bone toys, plus fields for
 * sound component instances per action. Everything else comes from AbstractAnimalAgent.
 */
using UnityEngine;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/Dog Agent")]
	public sealed class DogAgent : AbstractAnimalAgent
	{
		[SerializeField, Header("Toys")]
		private AudioObject toyBallAudio;
		[SerializeField]
		private AudioObject toyRopeAudio;
		[SerializeField]
		private AudioObject toyBoneAudio;

		private AudioObjectComponent hackleInstance;
		private AudioObjectComponent sleepingInstance;
		private AudioObjectComponent drinkingInstance;
		private AudioObjectComponent eatingInstance;
		private AudioObjectComponent walkingInstance;
		private AudioObjectComponent runningInstance;
		private AudioObjectComponent barkingInstance;

	}
}
