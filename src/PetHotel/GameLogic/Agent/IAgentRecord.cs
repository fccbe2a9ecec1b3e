namespace PetHotel.GameLogic.Agent
{
	/// <summary>
	/// Interface for the record of an agent.
	/// </summary>
	public interface IAgentRecord
	{
		/// <summary>
		/// Gets or sets the controller for the agent.
		/// </summary>
		IAgentController Controller { get; set; }
	}
}
