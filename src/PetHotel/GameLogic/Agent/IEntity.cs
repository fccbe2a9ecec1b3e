namespace PetHotel.GameLogic.Agent
{
	/// <summary>
	/// An entity of the game world, such as an agent.
	/// </summary>
	public interface IEntity
	{
	}
}
