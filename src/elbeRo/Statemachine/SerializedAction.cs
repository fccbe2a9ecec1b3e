using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// An action of a state, kept in its controller's asset; the state calls its hooks while it runs (see
	/// SerializedState), each runtime on its own copy.
	/// </summary>
	public abstract class SerializedAction : ScriptableObject, IAction
	{
		[SerializeField]
		[HideInInspector]
		private bool enabled = true;

		[SerializeField]
		[HideInInspector]
		private SerializedState parent;

		public bool Enabled { get { return enabled; } }

		public IState Parent { get { return parent; } }

		public virtual void OnStateEnter() { }
		public virtual void OnStateExit() { }
		public virtual void OnStateUpdated() { }
		public virtual void OnStateLateUpdated() { }
		public virtual void OnStateFixedUpdated() { }
		public virtual void OnAnimatorIK(int layer) { }

		/// <summary>
		/// A copy that belongs to the given copy of its state.
		/// </summary>
		public virtual Object Instantiate(SerializedState parent)
		{
			var instance = Object.Instantiate(this);
			instance.name = name;
			instance.parent = parent;
			return instance;
		}

		public virtual void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			AbstractParameter.Collect(this, list);
		}

		public virtual bool IsUsingParameter(string name)
		{
			return AbstractParameter.IsUsing(this, name);
		}
	}
}//#End of namespace
