using System;
using elbeRo.Social;
using elbeRo.Social.Achievements;
using UnityEngine;

namespace PetHotel.Platform.Social.Achievements
{
	/// <summary>
	/// Keeps the player's achievements and reports them to Google Play Games. TrackAchievement counts a game event
	/// towards each unfinished achievement that tracks it. Each change is reported; a report the platform does not
	/// take (signed out, refused) stays pending until CheckAllAchievements sends it again, as it does after each
	/// sign-in. The player is signed in at start unless the pref "GooglePlay.LogInAutomatically" is off.
	/// </summary>
	public class AchievementsManager : MonoBehaviourSingleton<AchievementsManager>, IAchievementsManager
	{
		public static event Action OnAuthenticated;

		[SerializeField]
		private AchievementSettings[] achievements;

		[SerializeField]
		private SocialSettings socialSettings;

		private ISocialManager socialManager;


		public IAchievement[] Achievements { get { return achievements; } }

		public bool IsAuthenticated
		{
			get { return socialManager != null && socialManager.IsUserAuthenticated; }
		}

		#region Unity

		protected override void OnStart()
		{
			base.OnStart();

			if (PlayerPrefsManager.GetBool("GooglePlay.LogInAutomatically", true))
			{
				socialManager = new GPGSSocialPlatformManager();
				socialManager.OnAuthenticated += HandleAuthenticatedEvent;
				socialManager.Initialize(this, socialSettings, null);
			}
		}

		protected override void OnDestroy()
		{
			if (socialManager != null)
				socialManager.Dispose();

			base.OnDestroy();
		}

		#endregion

		#region Achievements

		/// <summary>
		/// Adds progress to every unfinished achievement that counts eventName, up to its target.
		/// </summary>
		public static void TrackAchievement(string eventName, float progress, bool notify = true)
		{
			AchievementsManager manager = Instance;
			if (!manager)
				return;

			foreach (AchievementSettings achievement in manager.achievements)
			{
				if (achievement.EventName == eventName && !achievement.IsCompleted)
				{
					achievement.Progress = Mathf.Min(achievement.Progress + progress, achievement.TargetValue);
					manager.Report(achievement, notify);
				}
			}
		}

		/// <summary>
		/// Sets the achievement to percentCompleted (0 to 100) of its target and reports it.
		/// </summary>
		public void ReportAchievement(string id, float percentCompleted, bool displayNotification = true)
		{
			AchievementSettings achievement = (AchievementSettings)GetAchievement(a => a.AchievementsId == id);
			if (!achievement)
				return;

			achievement.Progress = percentCompleted / 100f * achievement.TargetValue;
			Report(achievement, displayNotification);
		}

		/// <summary>
		/// Sends again every report the platform has not taken yet.
		/// </summary>
		public void CheckAllAchievements()
		{
			foreach (AchievementSettings achievement in achievements)
			{
				if (achievement.IsReportPending)
					Report(achievement, false);
			}
		}

		public bool HasUnlockedAchievement(string achievementId)
		{
			AchievementSettings achievement = (AchievementSettings)GetAchievement(a => a.AchievementsId == achievementId);
			return achievement && achievement.IsCompleted;
		}

		public IAchievement GetAchievement(Predicate<IAchievement> predicate)
		{
			return Array.Find<IAchievement>(achievements, predicate);
		}

		private void Report(AchievementSettings achievement, bool notify)
		{
			achievement.IsReportPending = true;

			if (IsAuthenticated)
			{
				float percent = achievement.Progress / achievement.TargetValue * 100f;
				socialManager.ReportAchievementProgress(achievement.AchievementsReportId, percent, notify, HandleAchievementReportedEvent);
			}
		}

		#endregion

		#region Social Events

		private void HandleAuthenticatedEvent()
		{
			if (OnAuthenticated != null)
				OnAuthenticated();

			CheckAllAchievements();
		}

		private void HandleAchievementReportedEvent(bool success, string reportId, float progress, bool notify)
		{
			AchievementSettings achievement = (AchievementSettings)GetAchievement(a => a.AchievementsReportId == reportId);
			if (success && achievement)
				achievement.IsReportPending = false;
		}

		#endregion
	}
}
