/*
 * Base for minigame graph states that limits the actions a state accepts to generic, minigame and
 * shared statemachine actions.
 */
using System;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Graphs;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Actions;
using PetHotel.GameLogic.Minigames.Statemachine.Actions;
using PetHotel.GameLogic.Shared.Statemachine.Actions;

namespace PetHotel.GameLogic.Minigames.Statemachine.States
{
	public abstract class AbstractMinigameState : SerializedState
	{
		public MinigameStatemachine StateMachine { get { return Parent as MinigameStatemachine; } }

		/// <summary>
		/// A fresh array is built on each read, so changing a returned array has no effect on later
		/// reads.
		/// </summary>
		public override Type[] ActionTypes
		{
			get { return new Type[] { typeof(IStatemachineAction), typeof(IMinigameStatemachineAction), typeof(ISharedAction) }; }
		}
	}
}
