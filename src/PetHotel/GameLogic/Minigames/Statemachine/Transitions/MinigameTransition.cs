/*
 * Transition between minigame states that accepts generic, minigame and shared conditions,
 * building a new type array on each read.
 */
using System;
using UnityEngine;
using elbeRo.Database;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Conditions;
using PetHotel.GameLogic.Minigames.Statemachine.Conditions;
using PetHotel.GameLogic.Shared.Statemachine.Conditions;

namespace PetHotel.GameLogic.Minigames.Statemachine.Transitions
{
	public sealed class MinigameTransition : SerializedTransition
	{
		public override Type[] ConditionTypes
		{
			get { return new Type[] { typeof(IStatemachineCondition), typeof(IMinigameStatemachineCondition), typeof(ISharedCondition) }; }
		}
	}
}
