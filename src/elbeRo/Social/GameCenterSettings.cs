/*
 * Serializable social settings with a float array of iOS versions for replacement banners.
 */
using System;

namespace elbeRo.Social
{
    [Serializable]
    public class GameCenterSettings : SocialSettings
    {
        public float[] ShowReplacementAchievementBannerForIosVersions;

        public GameCenterSettings()
        {
        }
    }
}
