/*
 * Database of minigame assets that also holds a serialized reference to the enclosure minigame,
 * which a static property exposes.
 */
using elbeRo;
using elbeRo.Database;

namespace PetHotel.GameLogic.Minigames
{
    public sealed class MinigameDatabase : AbstractDatabase<MinigameSettings>
    {
        [UnityEngine.SerializeField]
        [VerifyNotNull]
        private MinigameSettings enclosureMinigame;


        public static MinigameSettings EnclosureMinigame
        {
            get
            {
                AbstractDatabase<MinigameSettings> database = null;

                // The result is not checked; the cast below gives access to the subclass field
                // from a static context.
                Data.TryGetDatabase(out database);

                MinigameDatabase minigameDatabase = (MinigameDatabase)database;
                return minigameDatabase.enclosureMinigame;
            }
        }
    }
}
