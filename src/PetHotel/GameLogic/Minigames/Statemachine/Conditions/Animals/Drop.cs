using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine.EventSystems;
using UnityEngine;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.Animals
{
	/// <summary>
	/// Listens to the OnDrop events of animals.
	/// </summary>
	[AddComponentMenu("PetHotel/Animals/Drop")]
	public sealed class Drop : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The animal that should be listened to.
		/// </summary>
		[SerializeField]
		private InstanceParameter
			animal;

		/// <summary>
		/// The drag and drop TAG.
		/// </summary>
		[SerializeField]
		private GameObjectParameter
			dragAndDrop;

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

			// Cleared on entry so a drop seen during an earlier visit cannot satisfy the condition
			// again.
			isValid = false;
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				// Also skips an animal without a controller; no drop can then be heard, and the
				// condition stays false.
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnDrop += HandleDropEvent;
				}
			}
		}

		/// <summary>
		/// Handles the inner OnExitState event.
		/// </summary>
		public override void OnStateExit()
		{
			// Detaches the handler registered on entry. If the animal parameter changed in
			// between, the original handler stays attached.
			if ( animal.Value is AnimalRecord )
			{
				AnimalRecord
					record = animal.Value as AnimalRecord;
				if ( record && record.AnimalController )
				{
					record.AnimalController.AnimalAgent.OnDrop -= HandleDropEvent;
				}
			}
		}

		/// <summary>
		/// Handles the drop event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandleDropEvent( AbstractAnimalAgent agent,
		                      PointerEventData pointerEvent )
		{
			// Only a drop of the configured drag object counts; a later drop of a different object
			// turns the flag false again.
			isValid = (pointerEvent.pointerDrag == (GameObject)dragAndDrop);
		}

		#endregion
	}
}
