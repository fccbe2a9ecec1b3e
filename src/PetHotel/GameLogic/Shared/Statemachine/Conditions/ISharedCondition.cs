namespace PetHotel.GameLogic.Shared.Statemachine.Conditions
{
	/// <summary>
	/// Marks a condition that minigame, building and tutorial transitions all accept.
	/// </summary>
	public interface ISharedCondition
	{
	}
}
