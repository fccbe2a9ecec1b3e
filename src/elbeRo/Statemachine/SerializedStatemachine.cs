/*
 * A state graph that reads its default state, state lookups by name or hash, and parameter usage
 * from the base graph's nodes, transitions and child graphs. Both parameter walks visit
 * transitions, then states, then recurse into child graphs that are themselves
 * SerializedStatemachine instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	[Serializable]
	public class SerializedStatemachine : Graphs.SerializedGraph, IStatemachine
	{
		[SerializeField]
		[HideInInspector]
		private Vector3 anyStatePosition;

		/// <summary>
		/// Null when the default node is missing or is not an IState.
		/// </summary>
		public IState DefaultState { get { return defaultNode as IState; } }

		public IState FindStateByName(string uniqueName)
		{
			// A hard cast: a null lookup stays null, but a found node that is not an IState
			// throws.
			return (IState)FindNodeByName(uniqueName);
		}

		public IState FindState(int guidHash)
		{
			return (IState)FindNode(guidHash);
		}

		public void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			for (int i = 0, count = TransitionCount; i < count; ++i)
			{
				var transition = transitions[i] as SerializedTransition;
				if (transition != null)
				{
					transition.CollectObjectsUsingParameters(list);
				}
			}

			for (int i = 0, count = NodeCount; i < count; ++i)
			{
				var state = nodes[i] as SerializedState;
				if (state != null)
				{
					state.CollectObjectsUsingParameters(list);
				}
			}

			for (int i = 0, count = childGraphs.Count; i < count; ++i)
			{
				var serializedStatemachine = childGraphs[i] as SerializedStatemachine;
				if (serializedStatemachine != null)
				{
					serializedStatemachine.CollectObjectsUsingParameters(list);
				}
			}
		}

		public void CollectObjectsUsingParameter(string name, IList<UnityEngine.Object> list)
		{
			for (int i = 0, count = TransitionCount; i < count; ++i)
			{
				var transition = transitions[i] as SerializedTransition;
				// Unity's truth test skips null or destroyed entries; the transition itself is
				// added, not its conditions.
				if (transition && transition.IsUsingParameter(name))
				{
					list.Add(transition);
				}
			}

			for (int i = 0, count = NodeCount; i < count; ++i)
			{
				var state = nodes[i] as SerializedState;
				if (state && state.IsUsingParameter(name))
				{
					list.Add(state);
				}
			}

			for (int i = 0, count = childGraphs.Count; i < count; ++i)
			{
				var serializedStatemachine = childGraphs[i] as SerializedStatemachine;
				// Child graphs that are not a SerializedStatemachine are skipped.
				if (serializedStatemachine != null)
				{
					serializedStatemachine.CollectObjectsUsingParameter(name, list);
				}
			}
		}
	}
}//#End of namespace
