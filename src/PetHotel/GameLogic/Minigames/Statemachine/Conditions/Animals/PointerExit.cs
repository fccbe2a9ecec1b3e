using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine.EventSystems;
using elbeRo.Statemachine;
using UnityEngine;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.Animals
{
	/// <summary>
	/// Listens to the OnPointerExit events of animals.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Animals/Pointer Exit")]
	public sealed class PointerExit : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The animal that should be listened to.
		/// </summary>
		[SerializeField]
		private InstanceParameter
			animal;

		#endregion

		private bool
			isValid = false;

		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is okay; otherwise, <c>false</c>.</returns>
		public override bool Validate()
		{
			return isValid;
		}

		/// <summary>
		/// Handles the inner OnEnterState event.
		/// </summary>
		public override void OnStateEntered()
		{
			base.OnStateEntered();

			// Starts false, so the condition waits for an actual exit event rather than assuming
			// the pointer is outside.
			isValid = false;
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnPointerExit += HandlePointerExit;
					// Also listens for enter so that moving back over the animal cancels an
					// earlier exit.
					record.AnimalController.AnimalAgent.OnPointerEnter += HandlePointerEnter;
				}
			}
		}

		/// <summary>
		/// Handles the inner OnExitState event.
		/// </summary>
		public override void OnStateExit()
		{
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnPointerExit -= HandlePointerExit;
					// Both handlers must be removed together, or one keeps changing the flag after
					// the state ends.
					record.AnimalController.AnimalAgent.OnPointerEnter -= HandlePointerEnter;
				}
			}
		}

		/// <summary>
		/// Handles the pointer exit event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandlePointerExit( AbstractAnimalAgent agent,
		                        PointerEventData pointerEvent )
		{
			isValid = true;
		}

		/// <summary>
		/// Handles the pointer enter event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandlePointerEnter( AbstractAnimalAgent agent,
		                         PointerEventData pointerEvent )
		{
			// The most recent pointer event decides the result: exit then enter gives false.
			isValid = false;
		}

		#endregion
	}
}
