using PetHotel.GameLogic.Minigames;

namespace PetHotel.GameLogic.Agent
{
	/// <summary>
	/// Interface for the agent controller. It is the counterpart to the <see cref="IAgent"/> interface and acts as the
	/// go to class if code needs a access to the agents gameobject.
	/// </summary>
	public interface IAgentController : IMinigameTarget
	{
		/// <summary>
		/// Gets the record.
		/// </summary>
		IAgentRecord Record { get; }

		/// <summary>
		/// Gets the agent for access to the controlling game logic.
		/// </summary>
		IAgent Agent { get; }

		/// <summary>
		/// Triggers an animation on the animal animator.
		/// </summary>
		/// <param name="trigger">The name of the trigger.</param>
		/// <param name="index">The optional index.</param>
		void TriggerAnimation(string trigger, int index = -1);

		/// <summary>
		/// Plays a state directly on the agent animator.
		/// </summary>
		/// <param name="name">The name of the state.</param>
		/// <param name="index">The optional index.</param>
		void PlayAnimation(string name, int index = -1);
	}
}
