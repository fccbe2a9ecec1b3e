/*
 * This platform manager keeps its settings as game-services settings, copies the achievement-popup
 * flag from them and authenticates unless the user is already authenticated. When the user is
 * authenticated, a score report stores its callback under the leaderboard id. Otherwise the report
 * fails at once through the callback. Achievement progress reporting and both default UIs are
 * empty bodies here, and reset and dispose pass straight to the base class.
 */
using System;
using System.Collections.Generic;
using elbeRo.Social.Achievements;

using UnityEngine.SocialPlatforms;
using UnityEngine;

namespace elbeRo.Social
{
    public class GameServicesManager : AbstractSocialPlatformManager, IDisposable
    {
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
        private struct AchievementReportCallback
        {
            public bool Notify {get;set;}
            public string AchievementId {get;set;}
            public float Progress {get;set;}
            public Action<bool, string, float, bool> OnCompleted {get;set;}
        }

        public override bool IsUserAuthenticated
        {
            get
            {
                return base.IsUserAuthenticated;
            }
        }

        public override bool HasDefaultAchievementsBanner
        {
            get
            {
                return true;
            }
        }

        private GameServicesSettings currentSettings;

        private Coroutine authenticationCoroutine;

        private Dictionary<string, Action<bool>> pendingScoreReports = new Dictionary<string, Action<bool>>();
        /// <summary>
        /// Pending achievement reports are keyed by achievement id, with unlocks and increments
        /// held in separate dictionaries.
        /// </summary>
        private Dictionary<string, AchievementReportCallback> pendingAchievementUnlockReports = new Dictionary<string, AchievementReportCallback>();
        private Dictionary<string, AchievementReportCallback> pendingAchievementIncrementReports = new Dictionary<string, AchievementReportCallback>();

        public GameServicesManager()
        {

        }

        public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess)
        {
            this.Initialize(manager, settings);

            // The cast throws InvalidCastException if settings is not a GameServicesSettings, and
            // by then the base Initialize has already run, so callers must pass that subtype.
            currentSettings = (GameServicesSettings)settings;

            ShowDefaultAchievementPopup = currentSettings.showDefaultAchievementsPopup;

            if (!IsUserAuthenticated)
                Authenticate(onSuccess);
            else
                authenticationState = State.Authenticated;
        }

        #region IDisposable Functions

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Show default UIs

        public override void ShowDefaultAchievementUI()
        {
        }

        public override void ShowDefaultLeaderboardUI()
        {
        }
        #endregion

        #region Reporting Functions

        public override void ReportScore(long score, string leaderboardID, Action<bool> onSuccess = null)
        {
            if (IsUserAuthenticated)
                pendingScoreReports[leaderboardID] = onSuccess;
            else
            {
                // An unauthenticated report fails at once with false, and a null callback means
                // the failure goes unreported.
                if (onSuccess != null)
                    onSuccess(false);
            }
        }

        public override void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify, Action<bool, string, float, bool> onReported)
        {

        }

        #endregion
        public override void ResetAchievements()
        {
            base.ResetAchievements();
        }
    }
}
