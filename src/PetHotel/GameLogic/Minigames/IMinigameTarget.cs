using PetHotel.GameLogic.Minigames.Statemachine;

namespace PetHotel.GameLogic.Minigames
{
	/// <summary>
	/// Interface that a minigame sequence target can express to be affected by the sequence state machine.
	/// </summary>
	public interface IMinigameTarget
	{
		/// <summary>
		/// Gets or sets the current runtime.
		/// </summary>
		MinigameRuntime CurrentMinigameRuntime { get; set; }
	}
}
