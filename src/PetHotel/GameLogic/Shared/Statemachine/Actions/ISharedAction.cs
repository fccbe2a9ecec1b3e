namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	/// <summary>
	/// Marks an action that minigame, building and tutorial states all accept.
	/// </summary>
	public interface ISharedAction
	{
	}
}
