/*
 * Serializable base settings holding only whether the default achievements popup is shown.
 */
using System;

namespace elbeRo.Social
{
    [Serializable]
    public class SocialSettings
    {
        public bool showDefaultAchievementsPopup;
    }
}
