using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine.Conditions
{
	/// <summary>
	/// A condition of a transition, kept in its controller's asset: the transition may be taken while every
	/// enabled condition validates (see SerializedTransition), each runtime on its own copy. It holds unless a
	/// subclass says otherwise.
	/// </summary>
	public abstract class SerializedCondition : ScriptableObject, ICondition
	{
		[SerializeField]
		[HideInInspector]
		private bool enabled = true;

		[SerializeField]
		[HideInInspector]
		private SerializedTransition parent;

		public bool Enabled { get { return enabled; } }

		public ITransition Parent { get { return parent; } }

		protected virtual void OnEnable() { }

		public virtual void OnStateEntered() { }
		public virtual void OnStateUpdated() { }
		public virtual void OnStateExit() { }

		public virtual bool Validate()
		{
			return true;
		}

		/// <summary>
		/// A copy that belongs to the given copy of its transition.
		/// </summary>
		public virtual Object Instantiate(SerializedTransition parent)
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
