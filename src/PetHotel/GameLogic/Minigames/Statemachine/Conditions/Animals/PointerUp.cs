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
	/// Listens to the OnPointerUp events of animals.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Animals/Pointer Up")]
	public sealed class PointerUp : AbstractMinigameCondition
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

			// Reset on entry so a release from an earlier visit does not count.
			isValid = false;
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnPointerUp += HandlePointerUp;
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
					record.AnimalController.AnimalAgent.OnPointerUp -= HandlePointerUp;
				}
			}
		}

		/// <summary>
		/// Handles the pointer up event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandlePointerUp( AbstractAnimalAgent agent,
		                      PointerEventData pointerEvent )
		{
			// Latches true until the state is entered again.
			isValid = true;
		}

		#endregion
	}
}
