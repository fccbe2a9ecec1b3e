/*
 * Base for game-object state machine actions; its Runtime hides the base one and reaches the
 * runtime through the parent state machine's controller.
 */
using UnityEngine;

namespace elbeRo.GameObjectStateMachine.Actions
{
	public abstract class AbstractAction : elbeRo.Statemachine.SerializedAction, IAction
	{
		public new Runtime Runtime
		{
			get
			{
				return ( ( Parent.ParentStatemachine as StateMachine ).Controller as elbeRo.Statemachine.StatemachineController ).Runtime as Runtime;
			}
		}
	}
}
