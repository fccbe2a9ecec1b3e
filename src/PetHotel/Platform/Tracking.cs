using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;

namespace PetHotel.Platform
{
	/// <summary>
	/// The game's analytics events, sent to Google Analytics as category, action, label and value.
	/// </summary>
	public static class Tracking
	{
		public static void LogMissionStart(AnimalType animalType)
		{
			GoogleAnalytics.LogEvent("Mission", "Start", animalType.ToString(), 0);
		}

		/// <summary>
		/// The label tells whether the reward was doubled by a rewarded video; the value is the animals' average
		/// satisfaction.
		/// </summary>
		public static void LogMissionFinished(bool bonus, int averageSatisfaction)
		{
			GoogleAnalytics.LogEvent("Mission", "Finished", bonus ? "Bonus" : "No Bonus", averageSatisfaction);
		}

		public static void LogDailySpin(ItemSettings item, bool bonus)
		{
			GoogleAnalytics.LogEvent("Daily Spin", bonus ? "Bonus" : "No Bonus", item.Name, item.Count);
		}

		/// <summary>
		/// The value is the number of days the player has played.
		/// </summary>
		public static void LogIAPEvent(string itemName, string action, int days)
		{
			GoogleAnalytics.LogEvent("IAP", action, itemName, days);
		}

		public static void LogStartscreenButtonEvent(string button)
		{
			GoogleAnalytics.LogEvent("Startscreen", "Button", button, 0);
		}
	}
}
