namespace PetHotel.GameLogic.Shared.Statemachine.Actions
{
	/// <summary>
	/// Interface for a statemachine blocking action.
	/// </summary>
	public interface IBlockingAction
	{
		/// <summary>
		/// Gets if the blocking action is finished.
		/// </summary>
		bool IsFinished { get; }
	}
}
