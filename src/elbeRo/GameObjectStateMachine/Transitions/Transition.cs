/*
 * Transition accepting both generic state machine conditions and game-object conditions;
 * ConditionTypes returns a fresh array on each call.
 */
using UnityEngine;
using System;

namespace elbeRo.GameObjectStateMachine.Transitions
{
	public sealed class Transition : elbeRo.Statemachine.SerializedTransition
	{
		public override Type[] ConditionTypes 
		{
			get 
			{
				return new Type[]
				{
					typeof(elbeRo.Statemachine.Conditions.IStatemachineCondition),
					typeof(elbeRo.GameObjectStateMachine.Conditions.ICondition)
				};
			}
		}
	}
}
