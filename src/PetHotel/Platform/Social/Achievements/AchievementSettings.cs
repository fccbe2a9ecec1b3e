using elbeRo.Social.Achievements;
using UnityEngine;

namespace PetHotel.Platform.Social.Achievements
{
	/// <summary>
	/// An achievement: it counts the game's events named eventName up to targetValue. Its progress, and whether a
	/// report to the platform is still owed, are kept in the player's prefs under its id.
	/// </summary>
	public sealed class AchievementSettings : ScriptableObject, IAchievement
	{
		[SerializeField]
		private string achievementsId;

		[SerializeField]
		[Tooltip("The id of the achievement on the platform.")]
		private string achievementsReportId;

		[SerializeField]
		[Tooltip("The event of AchievementsManager.TrackAchievement that counts towards this achievement.")]
		private string eventName;

		[SerializeField]
		private float targetValue = 1f;

		[SerializeField]
		private string title;

		[SerializeField]
		private string description;


		public string AchievementsId { get { return achievementsId; } }
		public string AchievementsReportId { get { return achievementsReportId; } }
		public string EventName { get { return eventName; } }
		public float TargetValue { get { return targetValue; } }
		public string Title { get { return title; } }
		public string Description { get { return description; } }

		public float Progress
		{
			get { return PlayerPrefsManager.GetFloat("Achievements." + achievementsId + ".Progress"); }
			set { PlayerPrefsManager.SetFloat("Achievements." + achievementsId + ".Progress", value); }
		}

		public bool IsReportPending
		{
			get { return PlayerPrefsManager.GetBool("Achievements." + achievementsId + ".ReportPending"); }
			set { PlayerPrefsManager.SetBool("Achievements." + achievementsId + ".ReportPending", value); }
		}

		public bool IsCompleted { get { return Progress >= targetValue; } }

		public void Reset()
		{
			Progress = 0f;
			IsReportPending = false;
		}
	}
}
