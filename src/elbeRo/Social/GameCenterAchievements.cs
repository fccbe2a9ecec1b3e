using System;
using elbeRo.Social.Achievements;
#if UNITY_STANDALONE_OSX || UNITY_IPHONE
using UnityEngine.SocialPlatforms.GameCenter;
#endif
using UnityEngine.SocialPlatforms;
using UnityEngine;

namespace elbeRo.Social
{
    public class GameCenterAchievements : AbstractSocialPlatformManager
    {
        public override bool HasDefaultAchievementsBanner
        {
            get
            {
                return ELBEROTools.iOSVersion >= 5f;
            }
        }

        public override bool IsUserAuthenticated
        {
            get
            {
                return base.IsUserAuthenticated;
            }
        }

        private System.Delegate playerDelegates;

        public GameCenterAchievements()
        {
            
        }


        public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess)
        {
            this.Initialize(manager, settings);

            this.EnableDefaultAchievementsBanner(settings.showDefaultAchievementsPopup);
            if (!this.IsUserAuthenticated)
                this.Authenticate(onSuccess);
            else
                this.authenticationState = State.Authenticated;
        }

        public override void ResetAchievements()
        {
            #if UNITY_STANDALONE_OSX || UNITY_IPHONE
            GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
            #endif
        }

        protected override void EnableDefaultAchievementsBanner(bool enable)
        {
            #if UNITY_STANDALONE_OSX || UNITY_IPHONE
            GameCenterPlatform.ShowDefaultAchievementCompletionBanner(enable);
            #endif
        }


        #region Reporting Functions

        public override void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify,
                                                       Action<bool, string, float, bool> onReported)
        {
            base.ReportAchievementProgress(achievementId, progressCompleted, notify, onReported);
        }

        public override void ReportScore(long score, string leaderboardID, Action<bool> onReported = null)
        {
            base.ReportScore(score, leaderboardID, onReported);
        }

        #endregion

        #region UI Functions

        public override void ShowDefaultAchievementUI()
        {
            base.ShowDefaultAchievementUI();
        }

        public override void ShowDefaultLeaderboardUI()
        {
            base.ShowDefaultLeaderboardUI();
        }

        public override void ShowDefaultChallengesUI()
        {
            base.ShowDefaultChallengesUI();
        }

        #endregion

        #region IDisposable Functions

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion
    }
}
