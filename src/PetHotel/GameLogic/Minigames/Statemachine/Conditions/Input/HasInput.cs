using UnityEngine;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.Input
{
	/// <summary>
	/// Validate the condition if the input is held for a given time.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Input/Has Input")]
	public sealed class HasInput : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// if set to <c>true</c> [has input].
		/// </summary>
		[UnityEngine.SerializeField]
		private bool
			hasInput = false;

		/// <summary>
		/// The time the input state must be held.
		/// </summary>
		[UnityEngine.SerializeField]
		private FloatParameter
			time = -1.0f;

		#endregion

		private bool
			isValid = false;

		private float
			inputTime = 0.0f;

		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c>, if condition is met, <c>false</c> otherwise.</returns>
		public override bool Validate()
		{
			return isValid;
		}

		/// <summary>
		/// Handles the inner OnStateEntered event.
		/// </summary>
		public override void OnStateEntered()
		{
			base.OnStateEntered();

			// Each visit holds from zero.
			isValid = false;
			inputTime = 0.0f;
		}

		/// <summary>
		/// Handles the inner OnStateUpdated event.
		/// </summary>
		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			// A time of zero or below, the default -1, means the input state is checked each frame
			// with no hold duration.
			if ( time <= 0.0f )
			{
				isValid = InputHelper.IsInputAvailable() == hasInput;
			}
			else
			{
				if ( InputHelper.IsInputAvailable() == hasInput )
				{
					// Unscaled time, so holding counts even while the game is paused. Example:
					// time 0.5 needs more than 0.5 s of matching input.
					inputTime += Time.unscaledDeltaTime;
					isValid = inputTime > time.Value;
				}
				else
				{
					// Any frame that breaks the match restarts the hold, but isValid keeps its
					// last value until the next matching frame.
					inputTime = 0.0f;
				}
			}
		}

		#endregion

	}
}
