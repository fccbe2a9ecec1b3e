/*
 * State that accepts both generic state machine actions and game-object actions.
 */
using UnityEngine;
using System;

namespace elbeRo.GameObjectStateMachine.States
{
	public class State : elbeRo.Statemachine.SerializedState, IState
	{
        /// <summary>
        /// Null when the parent is not this module's StateMachine.
        /// </summary>
        public StateMachine StateMachine
        {
            get
            {
                return Parent as StateMachine;
            }
        }

		/// <summary>
		/// A new array is built on each read.
		/// </summary>
		public override Type[] ActionTypes
		{
			get 
			{ 
				return new Type[]
				{
					typeof(elbeRo.Statemachine.IStatemachineAction),
					typeof(elbeRo.GameObjectStateMachine.Actions.IAction)
				};
			}
		}
	}
}
