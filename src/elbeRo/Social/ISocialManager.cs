/*
 * Contract for a disposable social-platform service that covers authentication, achievements,
 * leaderboards and the platform's default UI screens. Initialize takes the achievements manager,
 * the settings and a success callback, and Authenticate reports its result through a bool
 * callback. Events signal authentication success or failure, loaded achievements, and each
 * reported achievement id. Achievement data here uses Unity's SocialPlatforms types rather than
 * the elbeRo ones.
 */
using System;
using UnityEngine.SocialPlatforms;
using elbeRo.Social.Achievements;

namespace elbeRo.Social
{
    public interface ISocialManager : IDisposable
    {
        event Action OnAuthenticated;
        event Action OnAuthenticationFailed;

        event Action OnAchievementsLoaded;
        event Action<string> OnAchievementReported;

        bool IsUserAuthenticated { get; }

        bool ShowDefaultAchievementPopup { get; }
        bool HasDefaultAchievementsBanner { get; }
        /// <summary>
        /// Uses the Unity social platform type, not elbeRo.Social.Achievements.IAchievement.
        /// </summary>
        UnityEngine.SocialPlatforms.IAchievement[] Achievements { get; }

        void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess);
        void Authenticate(Action<bool> onSuccess);

        // Achievements
        void ResetAchievements();
        bool IsAchievementCompleted(string achievementId);
        /// <summary>
        /// The result comes back through onReported, which takes a bool, a string, a float and a
        /// bool, instead of through a return value.
        /// </summary>
        void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify, Action<bool, string, float, bool> onReported);

        // Leaderboard
        void ReportScore(long score, string leaderboardID, Action<bool> onSuccess = null);

        // Calls / UI 

        UnityEngine.SocialPlatforms.IAchievement GetAchievement(string achievementId);
        void ShowDefaultAchievementUI();
        void ShowDefaultLeaderboardUI();
        void ShowDefaultChallengesUI();
    }
}
