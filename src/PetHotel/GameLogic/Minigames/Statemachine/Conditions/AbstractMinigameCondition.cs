using elbeRo.Statemachine.Conditions;
namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions
{
	/// <summary>
	/// Minigame condition.
	/// </summary>
	public abstract class AbstractMinigameCondition : SerializedCondition, IMinigameStatemachineCondition
	{
		#region Statemachine methods

		/// <summary>
		/// Validates the condition.
		/// </summary>
		/// <returns><c>true</c>, if condition is met, <c>false</c> otherwise.</returns>
		public override bool Validate()
		{
			// Defers to the serialized condition's own check; subclasses replace this with
			// event-driven flags.
			return base.Validate();
		}

		#endregion
	}
}
