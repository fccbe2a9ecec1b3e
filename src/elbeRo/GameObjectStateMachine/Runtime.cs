/*
 * Runtime for one game object's state machine: it keeps the object and exposes the base
 * Statemachine cast to this module's StateMachine type.
 */
using UnityEngine;
using elbeRo;

namespace elbeRo.GameObjectStateMachine
{
	public sealed class Runtime : Statemachine.StatemachineRuntime
	{		
		GameObject gameObject = null;

		public Runtime(GameObjectController controller, GameObject gameObject) : base(controller)
		{
			this.gameObject = gameObject;
		}

		public StateMachine GameObjectStatemachine
		{
			get
			{
				return Statemachine as StateMachine;
			}
		}
	}
}
