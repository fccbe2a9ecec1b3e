/*
 * Wraps Unity's Social API behind ISocialManager and keeps a cached achievement array.
 * Authenticate marks sign-in as in progress. Its callback then settles the state, raises
 * OnAuthenticated or OnAuthenticationFailed, and calls the caller's callback last. On success it
 * also starts an achievement load. The cache is replaced whenever a load finishes, both after
 * sign-in and after each successful progress report, and the lookups search only that cache.
 * Dispose clears the four events.
 */
using System;
using elbeRo.Social.Achievements;

namespace elbeRo.Social
{
    /// <summary>
    /// The part every platform shares, over Unity's Social API: sign-in with its events, the platform's achievements
    /// loaded after sign-in, progress and score reports (which fail while signed out) and the platform's own screens.
    /// Subclasses set up their platform in Initialize and then authenticate.
    /// </summary>
    public abstract class AbstractSocialPlatformManager : ISocialManager
    {
        public enum State
        {
            NotAuthenticated,
            Authenticating,
            Authenticated
        }

        public event Action OnAuthenticated;
        public event Action OnAuthenticationFailed;
        public event Action OnAchievementsLoaded;
        public event Action<string> OnAchievementReported;

        /// <summary>
        /// Authenticate sets this to Authenticating and its callback settles it.
        /// IsUserAuthenticated does not read it and asks Unity's local user instead.
        /// </summary>
        protected State authenticationState = State.NotAuthenticated;
        protected IAchievementsManager achievementsManager;
        protected SocialSettings settings;

        /// <summary>
        /// Starts as an empty array, so lookups before the first load find nothing instead of
        /// hitting null.
        /// </summary>
        private UnityEngine.SocialPlatforms.IAchievement[] achievements = new UnityEngine.SocialPlatforms.IAchievement[0];

        public virtual bool IsUserAuthenticated
        {
            get { return UnityEngine.Social.localUser.authenticated; }
        }

        public bool ShowDefaultAchievementPopup { get; protected set; }

        public virtual bool HasDefaultAchievementsBanner
        {
            get { return false; }
        }

        /// <summary>
        /// The platform's achievements as last loaded; empty until the user is signed in.
        /// </summary>
        public UnityEngine.SocialPlatforms.IAchievement[] Achievements
        {
            get { return achievements; }
        }

        public abstract void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess);

        /// <summary>
        /// Reads settings.showDefaultAchievementsPopup at once, so settings must not be null.
        /// </summary>
        protected void Initialize(IAchievementsManager manager, SocialSettings settings)
        {
            this.achievementsManager = manager;
            this.settings = settings;
            ShowDefaultAchievementPopup = settings.showDefaultAchievementsPopup;
        }

        public void Authenticate(Action<bool> onSuccess)
        {
            authenticationState = State.Authenticating;

            UnityEngine.Social.localUser.Authenticate(success =>
            {
                // The state is settled before any event fires, so handlers already see the
                // outcome.
                authenticationState = success ? State.Authenticated : State.NotAuthenticated;

                if (success)
                {
                    if (OnAuthenticated != null)
                        OnAuthenticated();
                    // Loading starts after the OnAuthenticated handlers have run, so they still
                    // see the old achievements. OnAchievementsLoaded marks when the new ones
                    // arrive.
                    LoadAchievements();
                }
                else if (OnAuthenticationFailed != null)
                {
                    OnAuthenticationFailed();
                }

                // The caller's callback comes last in both outcomes.
                if (onSuccess != null)
                    onSuccess(success);
            });
        }

        private void LoadAchievements()
        {
            UnityEngine.Social.LoadAchievements(loaded =>
            {
                // Replaces the whole cache rather than merging with earlier results.
                achievements = loaded;
                if (OnAchievementsLoaded != null)
                    OnAchievementsLoaded();
            });
        }

        #region Achievements

        public virtual void ResetAchievements()
        {
        }

        protected virtual void EnableDefaultAchievementsBanner(bool enable)
        {
        }

        public bool IsAchievementCompleted(string achievementId)
        {
            UnityEngine.SocialPlatforms.IAchievement achievement = GetAchievement(achievementId);
            return achievement != null && achievement.completed;
        }

        public UnityEngine.SocialPlatforms.IAchievement GetAchievement(string achievementId)
        {
            // Matches ids exactly and returns null when no cached achievement has that id,
            // including before any load.
            return Array.Find(achievements, a => a.id == achievementId);
        }

        /// <summary>
        /// Reports progress (0 to 100) to the platform; onReported gets (success, achievementId, progress, notify).
        /// The platform refuses reports while the user is signed out.
        /// </summary>
        public virtual void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify, Action<bool, string, float, bool> onReported)
        {
            UnityEngine.Social.ReportProgress(achievementId, progressCompleted, success =>
            {
                if (success)
                {
                    // Reloads the whole list so the cache shows the new progress.
                    // OnAchievementReported fires before that reload finishes.
                    LoadAchievements();
                    if (OnAchievementReported != null)
                        OnAchievementReported(achievementId);
                }

                if (onReported != null)
                    onReported(success, achievementId, progressCompleted, notify);
            });
        }

        #endregion

        #region Leaderboards

        public virtual void ReportScore(long score, string leaderboardID, Action<bool> onReported = null)
        {
            // Passes onReported straight through, null included.
            UnityEngine.Social.ReportScore(score, leaderboardID, onReported);
        }

        #endregion

        #region UI

        public virtual void ShowDefaultAchievementUI()
        {
            UnityEngine.Social.ShowAchievementsUI();
        }

        public virtual void ShowDefaultLeaderboardUI()
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }

        /// <summary>
        /// Unity's Social API has no challenges screen; a platform that has one overrides this.
        /// </summary>
        public virtual void ShowDefaultChallengesUI()
        {
        }

        #endregion

        /// <summary>
        /// Removes every subscriber from the four events. The state and the cached achievements
        /// stay as they are.
        /// </summary>
        public virtual void Dispose()
        {
            OnAuthenticated = null;
            OnAuthenticationFailed = null;
            OnAchievementsLoaded = null;
            OnAchievementReported = null;
        }
    }
}
