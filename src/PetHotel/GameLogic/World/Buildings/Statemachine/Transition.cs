/*
 * Building statemachine transition whose ConditionTypes accepts generic, building-specific and
 * shared conditions, returned in a new array on each read.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using PetHotel.GameLogic.World.Buildings.Statemachine.Conditions;
    using PetHotel.GameLogic.Shared.Statemachine.Conditions;
    using elbeRo.Statemachine;
    using elbeRo.Statemachine.Conditions;
    using System;

    public class Transition : SerializedTransition
    {
        public override Type[] ConditionTypes {
            get { return new[] { typeof (IStatemachineCondition), typeof (IBuildingStatemachineCondition), typeof (ISharedCondition) }; }
        }
    }
}
