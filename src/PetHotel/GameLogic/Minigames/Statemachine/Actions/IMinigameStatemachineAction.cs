namespace PetHotel.GameLogic.Minigames.Statemachine.Actions
{
	/// <summary>
	/// Marks an action that only minigame states accept.
	/// </summary>
	public interface IMinigameStatemachineAction
	{
	}
}
