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
	/// Listens to the OnPointerEnter events of animals.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Animals/Pointer Enter")]
	public sealed class PointerEnter : AbstractMinigameCondition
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

			// Reset each entry, so only pointer-enter events during this visit count.
			isValid = false;
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					// Without a record or controller, nothing subscribes and Validate stays false
					// for the whole state.
					record.AnimalController.AnimalAgent.OnPointerEnter += HandlePointerEnter;
				}
			}
		}

		/// <summary>
		/// Handles the inner OnExitState event.
		/// </summary>
		public override void OnStateExit()
		{
			// Unsubscribes the same agent, assuming the animal parameter still holds the record it
			// held on entry.
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnPointerEnter -= HandlePointerEnter;
				}
			}
		}

		/// <summary>
		/// Handles the pointer enter event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandlePointerEnter( AbstractAnimalAgent agent,
		                         PointerEventData pointerEvent )
		{
			// Latches true; nothing within the state clears it again.
			isValid = true;
		}

		#endregion
	}
}
