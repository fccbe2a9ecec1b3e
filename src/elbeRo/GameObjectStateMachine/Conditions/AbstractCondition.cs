/*
 * Base for game-object state machine conditions; Validate only defers to the base check.
 */
using UnityEngine;
 
namespace elbeRo.GameObjectStateMachine.Conditions
{   
    public abstract class AbstractCondition : elbeRo.Statemachine.Conditions.SerializedCondition, ICondition
    {
        public override bool Validate()
        {
            return base.Validate();
        }
    }
}
