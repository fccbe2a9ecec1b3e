using System;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Animals;
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Listens to pointer move events on animals and saves the last animal instance after it was moved.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Handle Pointer Move (Over Animal)")]
	public sealed class HandlePointerMove : AbstractEnclosureAction
	{
		#region Serialized fields

		/// <summary>
		/// The result.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			result;

		/// <summary>
		/// The move time parameter.
		/// </summary>
		[UnityEngine.SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private FloatParameter
			moveTime = 0.0f;

		/// <summary>
		/// if set to <c>true</c>, resets the move time when no input is available.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool
			resetOnPointerUp = true;

		#endregion

		#region Statemachine events

		/// <summary>
		/// Executed when the state is entered.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// Reset on entry so each visit to the state counts movement time from zero.
			moveTime.Value = 0.0f;
			// Unlike the sibling actions, this uses EnclosureRecord without a null check, so the
			// enclosure parameter must hold an enclosure record here.
			EnclosureRecord.ForEachAnimal( delegate( AnimalRecord animalRecord )
			{
				if ( animalRecord.Agent != null )
				{
					// Only animals that have an agent at entry are subscribed; animals that gain
					// an agent later are not heard.
					animalRecord.Agent.OnPointerMove += HandleAnimalMoveEvent;
				}
			} );
		}

		/// <summary>
		/// Executed when the state is exited.
		/// </summary>
		public override void OnStateExit()
		{
			base.OnStateExit();

			// Must mirror the subscriptions made on entry, or handlers keep firing and adding time
			// after the state has been left.
			EnclosureRecord.ForEachAnimal( delegate( AnimalRecord animalRecord )
			{
				if ( animalRecord.Agent != null )
				{
					animalRecord.Agent.OnPointerMove -= HandleAnimalMoveEvent;
				}
			} );
		}

		/// <summary>
		/// Executed when the state is updated.
		/// </summary>
		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if ( resetOnPointerUp )
			{
				// Once the pointer is released, accumulated time drops back to zero, so moveTime
				// measures one continuous stroke.
				if ( !InputHelper.IsInputAvailable() )
				{
					moveTime.Value = 0.0f;
				}
			}
		}

		/// <summary>
		/// Handles OnPointerMove events from the animals in the building.
		/// </summary>
		/// <param name="agent">Source agent.</param>
		/// <param name="pointerEvent">pointer event.</param>
		void HandleAnimalMoveEvent( AbstractAnimalAgent agent,
		                            PointerEventData pointerEvent )
		{
			// Each move event adds one unscaled frame time, so a pause in game time does not stop
			// the count. Example: 30 events at 0.016 s give about 0.48 s.
			moveTime.Value += Time.unscaledDeltaTime;
			// Keeps only the most recently moved animal.
			result.Value = agent.Record;
		}

		#endregion
	}
}
