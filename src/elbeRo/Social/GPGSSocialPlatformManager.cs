/*
 * This platform manager looks up a Play Games platform type by name through reflection and, if
 * that type is found, calls its static Activate method. It then authenticates the user unless they
 * are already authenticated. Resetting achievements does nothing here.
 */
using System;

using elbeRo.Social.Achievements;

using UnityEngine;

namespace elbeRo.Social
{
    public class GPGSSocialPlatformManager : AbstractSocialPlatformManager
    {
        public GPGSSocialPlatformManager()
        {
        }

        private static System.Type GetPlayGamesPlatformType()
        {
            return Type.GetType("GooglePlayGames.PlayGamesPlatform,Assembly-CSharp");
        }

        public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess)
        {
            this.Initialize(manager, settings);
            Debug.Log((object) "GPGS: initialize");
            Type type = GetPlayGamesPlatformType();
            // Type.GetType returns null when the type cannot be found in that assembly, so
            // activation is skipped instead of throwing.
            if (type != null)
                type.InvokeMember("Activate", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, (System.Reflection.Binder) null, (object) null, (object[]) null);
            if (!this.IsUserAuthenticated)
                this.Authenticate(onSuccess);
            else
                this.authenticationState = AbstractSocialPlatformManager.State.Authenticated;
        }

        public override void ResetAchievements()
        {
        }
    }
}
