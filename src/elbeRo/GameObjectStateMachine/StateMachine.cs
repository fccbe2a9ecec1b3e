/*
 * State machine whose Runtime reaches the controller's runtime, cast to this module's Runtime
 * type.
 */
using UnityEngine;
using elbeRo.Statemachine;

namespace elbeRo.GameObjectStateMachine
{
	public sealed class StateMachine : SerializedStatemachine
	{
		public Runtime Runtime
		{
			get
			{
				return ( Controller as Statemachine.StatemachineController ).Runtime as Runtime;
			}
		}
	}
}
