namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions
{
	/// <summary>
	/// Marks an action that only building states accept.
	/// </summary>
	public interface IBuildingStatemachineAction
	{
	}
}
