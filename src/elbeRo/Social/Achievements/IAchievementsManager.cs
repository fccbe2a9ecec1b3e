/*
 * Holds the set of achievements, answers unlock checks, finds one achievement by predicate, and
 * reports a completion percentage with an optional notification.
 */
using System;

namespace elbeRo.Social.Achievements
{
    public interface IAchievementsManager
    {
        IAchievement[] Achievements { get; }

        bool HasUnlockedAchievement(string achievementId);
        IAchievement GetAchievement(Predicate<IAchievement> predicate);
        void ReportAchievement(string id, float percentCompleted, bool displayNotification = true);
    }
}
