using PetHotel.GameLogic.World.Buildings;
using elbeRo.Statemachine;
using UnityEngine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions
{
	/// <summary>
	/// Validates the condition if the given animator's animation is equal to the animation name.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/Wait For Animation")]
	public sealed class WaitForAnimation : AbstractMinigameCondition
	{
		#region Serialized fields

		/// <summary>
		/// The game object containing the animator.
		/// </summary>
		[SerializeField]
		private GameObjectParameter
			gameObject;
		
		/// <summary>
		/// Name of the animation.
		/// </summary>
		[SerializeField]
		private StringParameter
			animationName;

		#endregion

		private Animator
			cachedAnimator;

		#region Statemachine methods

		/// <summary>
		/// Handles the inner OnStateEnter event.
		/// </summary>
		public override void OnStateEntered()
		{
			base.OnStateEntered();

			if ( gameObject.Value )
			{
				// The animator is looked up once per entry; if the object is empty, the animator
				// from an earlier entry stays cached.
				cachedAnimator = gameObject.Value.GetComponent<Animator>();
			}
		}

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c> if the condition is met; otherwise, <c>false</c>.</returns>
		public override bool Validate()
		{
			// With no animator, the condition passes at once so the state machine does not stall.
			// Only layer 0 is checked.
			return cachedAnimator == null || cachedAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( animationName.Value );
		}

		#endregion
	}
}
