namespace PetHotel.GameLogic.World.Tutorial.Actions
{
	/// <summary>
	/// Marks an action that only tutorial states accept.
	/// </summary>
	public interface ITutorialStatemachineAction
	{
	}
}
