/*
 * Transition type for tutorial statemachines; its ConditionTypes let conditions be generic
 * statemachine, tutorial-specific or shared ones, and each access builds a new array.
 */
using System;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Conditions;
using PetHotel.GameLogic.Shared.Statemachine.Conditions;
using PetHotel.GameLogic.Tutorial.Conditions;

namespace PetHotel.GameLogic.Tutorial
{
    public class Transition : SerializedTransition
    {
        public override Type[] ConditionTypes {
            get {
                return new [] {
                    typeof(IStatemachineCondition),
                    typeof(ITutorialStatemachineCondition),
                    typeof(ISharedCondition)
                };
            }
        }
    }
}
