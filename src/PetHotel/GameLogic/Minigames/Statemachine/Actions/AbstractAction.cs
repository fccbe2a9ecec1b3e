/*
 * Base for blocking minigame actions that gives them the running MinigameRuntime of the
 * statemachine that owns them.
 */
using PetHotel.GameLogic.Shared.Statemachine.Actions;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions
{
    public abstract class AbstractAction : AbstractBlockingAction, IMinigameStatemachineAction
    {
        public MinigameRuntime Runtime
        {
            // Goes from the parent state to its statemachine, then to that statemachine's
            // controller, and casts the controller's Runtime to MinigameRuntime.
            get { return ((Parent.ParentStatemachine as MinigameStatemachine).Controller as elbeRo.Statemachine.StatemachineController).Runtime as MinigameRuntime; }
        }
    }
}
