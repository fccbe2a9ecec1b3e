namespace PetHotel.GameLogic.World.Buildings.Statemachine.Conditions
{
	/// <summary>
	/// Marks a condition that only building transitions accept.
	/// </summary>
	public interface IBuildingStatemachineCondition
	{
	}
}
