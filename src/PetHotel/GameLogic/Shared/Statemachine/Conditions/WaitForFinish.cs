/*
 * Passes only when the base condition passes and every blocking action of the state reached
 * through Parent.Source reports finished; non-blocking actions are ignored, and if Source is not a
 * state, the base result is returned.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Shared.Statemachine.Actions;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions
{
    [AddComponentMenu("PetHotel/Shared/Wait For States to Finish")]
    public sealed class WaitForFinish : AbstractSharedCondition
    {
        public override bool Validate ()
        {
            bool value = base.Validate ();

            if (value) {
                IState state = Parent.Source as IState;
                if (state != null) {
                    // Example: with two blocking actions, one finished and one not, value ends
                    // false; with no blocking actions, the base result stands.
                    for (int i = 0, count = state.NumActions; i < count; ++i) {
                        IAction action = state.GetAction (i);
                        if (action is IBlockingAction) {
                            IBlockingAction blockingAction =  action as IBlockingAction;
                            value &= blockingAction.IsFinished;
                        }
                    }
                }
            }

            return value;
        }
    }
}
