/*
 * Serialized graph of minigame states whose start, finish and cancel nodes are found by their
 * type, with the settings and runtime reached through its controller.
 */
using System.Linq;
using UnityEngine;
using elbeRo.Graphs;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Minigames.Statemachine.States;
using PetHotel.GameLogic.Shared.Statemachine.Conditions;

namespace PetHotel.GameLogic.Minigames.Statemachine
{
	public sealed class MinigameStatemachine : SerializedStatemachine
	{
		public MinigameState[] States { get { return nodes.Cast<MinigameState>().ToArray(); } }

		public StartState StartState { get { return FindFirstState<StartState>(); } }
		public FinishState FinishState { get { return FindFirstState<FinishState>(); } }
		public CancelState CancelState { get { return FindFirstState<CancelState>(); } }

		public MinigameSettings MinigameSettings { get { return Controller as MinigameSettings; } }

		public MinigameRuntime Runtime { get { return (Controller as StatemachineController).Runtime as MinigameRuntime; } }

		/// <summary>
		/// Scans the nodes linearly on every call and returns the first node of type T, or null if
		/// there is none; a graph with two finish nodes only ever reaches the first.
		/// </summary>
		T FindFirstState<T>() where T : SerializedNode
		{
			for (int i = 0, c = nodes.Count; i < c; i++)
			{
				if (nodes[i] is T)
					return nodes[i] as T;
			}

			return null;
		}
	}
}
