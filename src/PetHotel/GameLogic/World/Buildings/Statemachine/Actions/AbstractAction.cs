/*
 * Base for building statemachine actions. Runtime walks from the parent state to its statemachine,
 * then to that machine's controller, then to the controller's runtime.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions
{
    using PetHotel.GameLogic.Player;
    using PetHotel.GameLogic.Shared.Statemachine.Actions;
    using elbeRo.Statemachine;
    using UnityEngine;

    public abstract class AbstractAction : AbstractBlockingAction, IBuildingStatemachineAction
    {
        public BuildingRuntime Runtime {
            get {
                // The casts use 'as': an earlier mismatch gives null and the next member access
                // throws, while a mismatch on the last cast only returns null.
                return ((Parent.ParentStatemachine as BuildingStatemachine).Controller as StatemachineController).Runtime as BuildingRuntime;
            }
        }
    }
}
