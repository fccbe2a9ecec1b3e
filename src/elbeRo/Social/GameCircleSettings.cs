/*
 * Serializable social settings with three feature switches: achievements default on, while
 * leaderboards and whispersync default off.
 */
using System;

namespace elbeRo.Social
{
    [Serializable]
    public class GameCircleSettings : SocialSettings
    {
        public bool useLeaderboards;
        public bool useWhispersync;
        public bool useAchievements = true;

        public GameCircleSettings()
        {
        }
    }
}
