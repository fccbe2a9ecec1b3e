/*
 * Base for building statemachine conditions. It reaches the building runtime through the same
 * statemachine, controller and runtime casts as the action base. The empty menu path keeps this
 * abstract type out of the component menu.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Conditions
{
    using elbeRo.Statemachine;
    using elbeRo.Statemachine.Conditions;
    using UnityEngine;

    [AddComponentMenu("")]
    public abstract class AbstractCondition : SerializedCondition, IBuildingStatemachineCondition
    {
        public BuildingRuntime Runtime {
            get {
                return ((Parent.ParentStatemachine as BuildingStatemachine)
                        .Controller as StatemachineController)
                        .Runtime as BuildingRuntime;
            }
        }
    }
}
