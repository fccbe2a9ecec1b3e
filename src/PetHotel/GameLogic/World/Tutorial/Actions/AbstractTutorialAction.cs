/*
 * Base for blocking tutorial actions; its interface lets TutorialState accept them.
 */
using PetHotel.GameLogic.Shared.Statemachine.Actions;

namespace PetHotel.GameLogic.World.Tutorial.Actions
{
    public abstract class AbstractTutorialAction : AbstractBlockingAction, ITutorialStatemachineAction
    {
    }
}
