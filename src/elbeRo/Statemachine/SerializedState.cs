/*
 * A graph node that owns an ordered list of actions and relays the state lifecycle to them. Enter,
 * update and exit calls go first to each non-null enabled action and then to every transition
 * leaving this node. Late update, fixed update and IK reach the actions only. The outgoing
 * transitions are looked up once from the root graph and cached, and Instantiate gives a runtime
 * copy its own action instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	[Serializable]
	public class SerializedState : Graphs.SerializedNode, IState
	{
		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		protected List<SerializedAction> actions;

		/// <summary>
		/// Filled on the first OnEnter, OnExit or OnUpdate and never refreshed, so transitions
		/// added to the graph afterwards are not picked up by this node.
		/// </summary>
		private IList<elbeRo.Graphs.ITransition> cachedTransitions;

		public IStatemachine ParentStatemachine { get { return (IStatemachine)Parent; } }

		public int NumActions { get { return actions.Count; } }

		public virtual Type[] ActionTypes { get { return new Type[] { typeof(SerializedAction) }; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			if (actions == null)
				actions = new List<SerializedAction>();
		}

		/// <summary>
		/// The state owns its actions and destroys them along with itself.
		/// </summary>
		protected override void OnDestroy()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
				ELBEROTools.DestroyImmediate(actions[i], true);
			base.OnDestroy();
		}

		/// <summary>
		/// Returns null outside 0..NumActions-1; with three actions, GetAction(3) and GetAction(-1)
		/// both give null.
		/// </summary>
		public IAction GetAction(int i)
		{
			if (i >= 0 && i < NumActions)
				return actions[i];
			return null;
		}

		public virtual void OnEnter()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnStateEnter();
			}

			// The same block is repeated in OnExit and OnUpdate, so whichever of the three runs
			// first builds the cache.
			if (cachedTransitions == null)
			{
				cachedTransitions = new List<elbeRo.Graphs.ITransition>();
				Parent.Root.GetTransitionsFromNode(cachedTransitions, this);
			}

			for (int i = 0, count = cachedTransitions.Count; i < count; ++i)
			{
				ITransition transition = cachedTransitions[i] as ITransition;
				transition.OnStateEntered();
			}
		}

		public virtual void OnExit()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnStateExit();
			}

			if (cachedTransitions == null)
			{
				cachedTransitions = new List<elbeRo.Graphs.ITransition>();
				Parent.Root.GetTransitionsFromNode(cachedTransitions, this);
			}

			for (int i = 0, count = cachedTransitions.Count; i < count; ++i)
			{
				ITransition transition = cachedTransitions[i] as ITransition;
				transition.OnStateExit();
			}
		}

		public virtual void OnUpdate()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnStateUpdated();
			}

			if (cachedTransitions == null)
			{
				cachedTransitions = new List<elbeRo.Graphs.ITransition>();
				Parent.Root.GetTransitionsFromNode(cachedTransitions, this);
			}

			for (int i = 0, count = cachedTransitions.Count; i < count; ++i)
			{
				ITransition transition = cachedTransitions[i] as ITransition;
				transition.OnStateUpdated();
			}
		}

		public virtual void OnLateUpdate()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnStateLateUpdated();
			}
		}

		public virtual void OnFixedUpdate()
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnStateFixedUpdated();
			}
		}

		public virtual void OnAnimatorIK(int layer)
		{
			for (int i = 0, count = actions.Count; i < count; ++i)
			{
				var action = actions[i];
				if (action != null && action.Enabled)
					actions[i].OnAnimatorIK(layer);
			}
		}

		public override UnityEngine.Object Instantiate(Graphs.IGraph parent)
		{
			// The loop below assigns by index into the copy's list, so it relies on the base copy
			// already having one slot per action.
			var instanceState = (SerializedState)base.Instantiate(parent);
			for (int i = 0, count = NumActions; i < count; ++i)
			{
				if (!actions[i])
				{
					Debug.LogError("Trying to instantiate a empty state at " + i + " : " + this.UniqueName);
				}
				// Each action is re-created with the new state as its parent, and the clone is
				// hidden and not saved.
				instanceState.actions[i] = (SerializedAction)actions[i].Instantiate(instanceState);
				instanceState.actions[i].hideFlags = HideFlags.HideAndDontSave;
			}
			return instanceState;
		}

		public virtual void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			for (int i = 0, count = NumActions; i < count; ++i)
			{
				var action = actions[i];
				action.CollectObjectsUsingParameters(list);
			}
		}

		/// <summary>
		/// Stops at the first action that uses the name; an empty list returns false.
		/// </summary>
		public virtual bool IsUsingParameter(string name)
		{
			for (int i = 0, count = NumActions; i < count; ++i)
			{
				var action = actions[i];
				if (action.IsUsingParameter(name))
					return true;
			}
			return false;
		}
	}
}//#End of namespace
