/*
 * Database of TutorialStatemachineController assets with no members of its own.
 */
using elbeRo.Database;

namespace PetHotel.GameLogic.Tutorial
{
    public sealed class TutorialDatabase : AbstractDatabase<TutorialStatemachineController>
    {
    }
}
