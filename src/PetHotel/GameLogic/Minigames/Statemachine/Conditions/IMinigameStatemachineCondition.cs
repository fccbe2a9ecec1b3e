namespace PetHotel.GameLogic.Minigames.Statemachine.Conditions
{
	/// <summary>
	/// Marks a condition that only minigame transitions accept.
	/// </summary>
	public interface IMinigameStatemachineCondition
	{
	}
}
