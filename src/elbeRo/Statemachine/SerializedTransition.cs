/*
 * A graph transition that owns an ordered list of conditions and decides from the enabled ones
 * whether it may fire. It also relays the lifecycle calls from its source state to each enabled
 * condition. Instantiate gives a runtime copy its own condition instances, and OnDestroy destroys
 * the owned ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	public class SerializedTransition : Graphs.SerializedTransition, ITransition
	{
		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		protected List<Conditions.SerializedCondition> conditions = new List<Conditions.SerializedCondition>();

		public IStatemachine ParentStatemachine { get { return (IStatemachine)Parent; } }

		public int NumConditions { get { return conditions.Count; } }

		public virtual Type[] ConditionTypes { get { return new Type[] { typeof(Conditions.SerializedCondition) }; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			if (conditions == null)
				conditions = new List<Conditions.SerializedCondition>();
		}

		protected override void OnDestroy()
		{
			for (int i = 0, count = conditions.Count; i < count; ++i)
				ELBEROTools.DestroyImmediate(conditions[i], true);
			base.OnDestroy();
		}

		/// <summary>
		/// True only if every enabled condition validates; disabled ones are ignored and an empty
		/// list passes. With A valid, B disabled and failing, and C valid, the result is true. If A
		/// fails instead, the result is false and later conditions are not checked.
		/// </summary>
		public override bool Validate()
		{
			for (int i = 0, count = conditions.Count; i < count; ++i)
			{
				var condition = conditions[i];
				if (condition.Enabled)
				{
					if (!condition.Validate())
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Null for any index outside 0..NumConditions-1.
		/// </summary>
		public Conditions.ICondition GetCondition(int i)
		{
			if (i >= 0 && i < NumConditions)
				return conditions[i];
			return null;
		}

		public override UnityEngine.Object Instantiate(Graphs.IGraph parent, Graphs.INode source, Graphs.INode destination)
		{
			// Assigns by index, so the base copy must already hold one slot per condition; each
			// clone gets the new transition as parent and is hidden and not saved.
			var instanceTransition = (SerializedTransition)base.Instantiate(parent, source, destination);
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				instanceTransition.conditions[i] = (Conditions.SerializedCondition)conditions[i].Instantiate(instanceTransition);
				instanceTransition.conditions[i].hideFlags = HideFlags.HideAndDontSave;
			}
			return instanceTransition;
		}

		public virtual void OnStateEntered()
		{
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				var condition = conditions[i];
				if (condition.Enabled)
					condition.OnStateEntered();
			}
		}

		public virtual void OnStateUpdated()
		{
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				var condition = conditions[i];
				if (condition.Enabled)
					condition.OnStateUpdated();
			}
		}

		public virtual void OnStateExit()
		{
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				var condition = conditions[i];
				if (condition.Enabled)
					condition.OnStateExit();
			}
		}

		public void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				var condition = conditions[i];
				condition.CollectObjectsUsingParameters(list);
			}
		}

		/// <summary>
		/// True at the first condition using the name, false when none does or the list is empty.
		/// </summary>
		public bool IsUsingParameter(string name)
		{
			for (int i = 0, count = NumConditions; i < count; ++i)
			{
				var condition = conditions[i];
				if (condition.IsUsingParameter(name))
					return true;
			}
			return false;
		}
	}
}//#End of namespace
