using System;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World.Buildings
{
	/// <summary>
	/// Simulates an interaction of an object with a given animal.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Buildings/Start Interaction With Object")]
	public sealed class StartInteraction : AbstractAction
	{
		#region Serialized fields

		/// <summary>
		/// The interactble record the animals should interact with.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			interactableRecord;

		/// <summary>
		/// The animal record that should interact.
		/// </summary>
		[UnityEngine.SerializeField]
		private InstanceParameter
			animalRecord;

		/// <summary>
		/// The interaction time parameter.
		/// </summary>
		[UnityEngine.SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private FloatParameter
			interactionTime;

		/// <summary>
		/// The target interaction time parameter.
		/// </summary>
		[UnityEngine.SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private FloatParameter
			interactionTargetTime;

		/// <summary>
		/// The interaction image parameter.
		/// </summary>
		[UnityEngine.SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private ObjectParameter
			interactionImage;

		/// <summary>
		/// if set to <c>true</c> [wait until animal has finished].
		/// </summary>
		[UnityEngine.SerializeField]
		private bool
			waitUntilFinished = true;

		#endregion

		private float
			time = 0.0f;

		private InteractableObjectRecord
			record;

		#region Statemachine events

		/// <summary>
		/// Handles the OnStateEnter event.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// The local timer restarts on every entry even if the interactable turns out to be
			// missing.
			time = 0.0f;

			// If the parameter is not an interactable record, IsFinished is left as set by the
			// base, and record keeps the value from any earlier entry.
			if ( interactableRecord.Value is InteractableObjectRecord )
			{
				// With waitUntilFinished off, the state may move on at once, and the timer in
				// OnStateUpdated no longer runs.
				IsFinished = !waitUntilFinished;
				record = interactableRecord.Value as InteractableObjectRecord;
				// Target time and image are published before the interaction starts so UI bound to
				// them is ready on the first frame.
				interactionTargetTime.Value = record.Settings.Time;
				interactionImage.Value = record.Settings.Image;

				if ( record.Controller )
				{
					// The animal parameter may not hold an AnimalRecord; the cast then passes null
					// to the controller.
					record.Controller.StartInteraction( animalRecord.Value as AnimalRecord );
				}
			}
		}

		/// <summary>
		/// Handles the OnStateUpdated event.
		/// </summary>
		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			// Timing only runs while not finished, so a non-waiting action never updates
			// interactionTime.
			if ( !IsFinished )
			{
				if ( record )
				{
					// Uses scaled time, unlike the input conditions, so pausing the game pauses
					// the interaction. Example: Settings.Time 3 at 60 fps finishes after about 180
					// frames.
					time += Time.deltaTime;
					interactionTime.Value = time;
					if ( time >= record.Settings.Time )
					{
						IsFinished = true;
					}
				}
			}
		}

		#endregion
	}
}
