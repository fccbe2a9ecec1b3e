using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine.EventSystems;
using UnityEngine;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.World.Buildings
{
	/// <summary>
	/// Checks if an animal was clicked.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Is Animal Clicked")]
	public sealed class IsAnimalClicked : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The enclosure record.
		/// </summary>
		[SerializeField]
		private InstanceParameter
			enclosureRecord;
		
		/// <summary>
		/// This parameter is filled automatically when an animal is clicked.
		/// </summary>
		[SerializeField]
		private InstanceParameter
			animalRecord;

		#endregion

		private bool
			isValid = false;
		
		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is met; otherwise, <c>false</c>.</returns>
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

			// Reset so only clicks during this visit count.
			isValid = false;
			EnclosureRecord
				record = enclosureRecord.Value as EnclosureRecord;
			if ( record )
			{
				record.ForEachAnimal( delegate( AnimalRecord animalRecord )
				                     {
					if ( animalRecord.Agent != null )
					{
						// Subscribes only animals that have an agent at entry; animals added
						// afterwards cannot trigger the condition.
						animalRecord.Agent.OnPointerClick += HandlePointerClickEvent;
					}
				} );
			}
		}

		/// <summary>
		/// Handles the inner OnExitState event.
		/// </summary>
		public override void OnStateExit()
		{
			base.OnStateExit();

			EnclosureRecord
				record = enclosureRecord.Value as EnclosureRecord;
			if ( record )
			{
				// Unsubscribes by walking the animals again, so an animal that left the enclosure
				// meanwhile keeps its handler.
				record.ForEachAnimal( delegate( AnimalRecord animalRecord )
				                     {
					if ( animalRecord.Agent != null )
					{
						animalRecord.Agent.OnPointerClick -= HandlePointerClickEvent;
					}
				} );
			}
		}

		/// <summary>
		/// Handles the pointer click event.
		/// </summary>
		/// <param name="agent">The animal agent.</param>
		/// <param name="pointerEvent">The pointer event.</param>
		void HandlePointerClickEvent( AbstractAnimalAgent agent,
		                              PointerEventData pointerEvent )
		{
			// Stores the clicked animal before setting the flag, so the output is already filled
			// when the condition passes.
			animalRecord.Value = agent.Record;
			isValid = true;
		}

		#endregion
	}
}
