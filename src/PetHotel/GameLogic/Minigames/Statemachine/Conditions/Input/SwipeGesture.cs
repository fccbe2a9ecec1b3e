using elbeRo.Serialization;
using elbeRo.Statemachine;
using UnityEngine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions.Input
{
	/// <summary>
	/// Listens for the swipe event and sets the condition to true.
	/// </summary>
	[AddComponentMenu("PetHotel/Input/Swipe Gesture")]
	public sealed class SwipeGesture : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The swipe direction.
		/// </summary>
		[SerializeField]
		private TKSwipeDirection
			swipeDirection;

		[SerializeField]
		private float
			minimumDistance = 40.0f;

		[SerializeField]
		private float
			allowedVariance = 35.0f;

		#endregion

		private bool
			isValid = false;

		private TKSwipeRecognizer
			swipeRecognizer = null;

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
		/// Handles the OnStateEntered event.
		/// </summary>
		public override void OnStateEntered()
		{
			base.OnStateEntered();

			isValid = false;
			// The recognizer is created once and reused, so direction, distance and variance
			// changed after the first entry have no effect.
			if ( swipeRecognizer == null )
			{
				swipeRecognizer = new TKSwipeRecognizer( swipeDirection, minimumDistance, allowedVariance );
				swipeRecognizer.gestureRecognizedEvent += HandleSwipeRecognizedEvent;
			}

			// It is added on every entry and removed on exit, so the state must exit before it is
			// entered again, or it is registered twice.
			TouchKit.addGestureRecognizer( swipeRecognizer );
		}

		/// <summary>
		/// Handles the OnStateExit event.
		/// </summary>
		public override void OnStateExit()
		{
			if ( swipeRecognizer != null )
			{
				TouchKit.removeGestureRecognizer( swipeRecognizer );
			}
		}

		/// <summary>
		/// Handles the OnStateUpdated event.
		/// </summary>
		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			// Cleared each update, so a recognized swipe stays true only until the next update.
			// Validate must run in between to see it.
			isValid = false;
		}

		/// <summary>
		/// Handles the swipe recognized event.
		/// </summary>
		/// <param name="swipeRecognizer">Swipe recognizer.</param>
		void HandleSwipeRecognizedEvent( TKSwipeRecognizer swipeRecognizer )
		{
			isValid = true;
		}

		#endregion
	}
}
