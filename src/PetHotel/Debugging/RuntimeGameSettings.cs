/*
 * Provides developer-console cheat and debug commands. The static constructor registers each
 * command name with DeveloperConsole. Each handler takes the words typed after the name and
 * returns the reply text. Handlers act on LocalPlayer, PlayerPrefsManager and the console itself.
 * The screenshot command hands its work to a coroutine so the console GUI can be hidden while the
 * capture is made.
 */
using System.Collections;
using System.Text;
using elbeRo;
using PetHotel.GameLogic.Player;

namespace PetHotel.Debugging
{
    public static class RuntimeGameSettings
    {
        #region FIELDS

        #endregion


        static RuntimeGameSettings()
        {
            DeveloperConsole.RegisterCommand("help", PrintHelp);
            DeveloperConsole.RegisterCommand("rosebud", AddCredits);
            DeveloperConsole.RegisterCommand("playerprefs", HandlePlayerPrefsCommands);
            DeveloperConsole.RegisterCommand("player", HandlePlayerCommands);
            DeveloperConsole.RegisterCommand("screenshot", HandleScreenshotCommands);
            DeveloperConsole.RegisterCommand("achievements", HandleAchievementsCommands);
            DeveloperConsole.RegisterCommand("stats", HandleStatsCommands);
        }


        /// <summary>
        /// The empty body is enough, because touching any static member runs the static constructor
        /// once, and that registers the commands.
        /// </summary>
        public static void Initialize()
        {
        }

        #region CHEATS

        private static string PrintHelp(string[] args)
        {
            var str = new StringBuilder();
            str.Append("help\n");
            str.Append("rosebud - 1000 credits\n");
            str.Append("playerprefs - playerprefs commands\n");
            str.Append("screenshot - screen shot commands\n");
            str.Append("achievements - achievements commands\n");
            str.Append("stats - game client stats commands\n");

            return str.ToString();
        }

        /// <summary>
        /// Ignores its arguments and adds a fixed 1000 credits on each call.
        /// </summary>
        private static string AddCredits(params string[] args)
        {
            LocalPlayer.Instance.AddCredits(1000);
            return "1000 Credits Added";
        }

        private static string HandlePlayerPrefsCommands(params string[] args)
        {
            // Flags are tested in order, and an unknown flag or --delete without a key falls
            // through to the hint at the end.
            if (args.Length > 0)
            {
                if (args[0] == "--deleteall")
                {
                    PlayerPrefsManager.DeleteAll();
                    return "PlayerPrefs all deleted";
                }

                if (args[0] == "--delete" && args.Length > 1)
                {
                    PlayerPrefsManager.DeleteKey(args[1]);
                    return "PlayerPrefs key deleted: " + args[1];
                }

                if (args[0] == "--help")
                {
                    return "--deleteall - delete all, --delete KEY - delete a key";
                }
            }

            return "try --help";
        }

        /// <summary>
        /// --save and --load need no further argument.
        /// </summary>
        private static string HandlePlayerCommands(params string[] args)
        {
            if (args.Length > 0)
            {
                if (args[0] == "--save")
                {
                    LocalPlayer.Instance.Save();
                    return "Savegame saved.";
                }

                if (args[0] == "--load")
                {
                    LocalPlayer.Instance.Load();
                    return "Savegame loaded.";
                }
            }

            return "try --help";
        }

        private static string HandleScreenshotCommands(params string[] args)
        {
            int size = 1;
            if (args.Length > 1 && args[0] == "--size")
            {
                // On a non-numeric value TryParse writes 0 into size, replacing the default of 1.
                int.TryParse(args[1], out size);
            }

            Coroutine.Create(TakeScreenshot(size));
            // Returns an empty reply because the capture happens later, inside the coroutine.
            return string.Empty;
        }

        private static IEnumerator TakeScreenshot(int size = 1)
        {
            // Hide the console before waiting for the end of the frame, so the capture runs at
            // frame end with the flag already set.
            DeveloperConsole.HideGUI = true;
            yield return new UnityEngine.WaitForEndOfFrame();
            var now = System.DateTime.Now.ToString("yyyyMMdd");
            // The name is the date as yyyyMMdd, an underscore, 'v' and the bundle version.
            string fileName = string.Format("{0}_v{1}", now, RuntimePlayerSettings.BundleVersion);
            ScreenshotCreator.PerformScreenshot(true, fileName, size);

            // Keep the console hidden until the end of the next frame before showing it again.
            yield return new UnityEngine.WaitForEndOfFrame();
            DeveloperConsole.HideGUI = false;
        }

        private static string HandleAchievementsCommands(params string[] args)
        {
            return "try --help";
        }

        private static string HandleStatsCommands(params string[] args)
        {
            // With no arguments, command is null, which matches no case and yields the hint.
            var command = args.Length > 0 ? args[0] : null;
            switch (command)
            {
                case "--show":
                    int flag;
                    // Any non-zero integer enables the display and 0 disables it, so '--show 2'
                    // enables it, while '--show off' fails to parse and breaks out to the hint.
                    if (args.Length > 1 && int.TryParse(args[1], out flag))
                    {
                        MonoBehaviourSingleton<DeveloperConsole>.Instance.ShowStats(flag != 0);
                        return "stats display enabled: " + (flag != 0);
                    }
                    break;
            }
            return "try --help";
        }
        #endregion
    }

}
