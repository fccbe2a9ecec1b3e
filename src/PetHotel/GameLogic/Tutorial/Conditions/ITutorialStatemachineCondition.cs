namespace PetHotel.GameLogic.Tutorial.Conditions
{
	/// <summary>
	/// Marks a condition that only tutorial transitions accept.
	/// </summary>
	public interface ITutorialStatemachineCondition
	{
	}
}
