using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
	/// <summary>
	/// Interface for a quest goal controller.
	/// </summary>
	public interface IQuestGoalController
	{
		/// <summary>
		/// Gets the record.
		/// </summary>
		QuestGoalRecord Record { get; }

		/// <summary>
		/// Checks an incoming progress event if it's type matches the goal.
		/// </summary>
		/// <param name="progress">The progress to check.</param>
		/// <returns>True if the type of the goal matches..</returns>
		bool CheckProgressEvent(QuestProgress progress);
	}
}
