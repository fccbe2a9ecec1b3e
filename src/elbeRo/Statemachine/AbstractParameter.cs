using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A typed field of an action or condition: either a constant of its own or a link to one of the
	/// controller's parameters (see the typed subclasses).
	/// </summary>
	[System.Serializable]
	public abstract class AbstractParameter
	{
		[SerializeField]
		protected SerializedParameter parameter;

		[SerializeField]
		protected bool constant = true;

		public bool IsConstant { get { return constant; } }

		/// <summary>
		/// The linked parameter; the controller points it at its own copy when it is instantiated.
		/// </summary>
		public SerializedParameter Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}

		/// <summary>
		/// Adds every parameter field of the owner (an action or a condition), linked or not.
		/// </summary>
		internal static void Collect(object owner, IList<AbstractParameter> list)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = owner.GetType(); type != typeof(ScriptableObject); type = type.BaseType)
				foreach (var field in type.GetFields(flags))
				{
					var value = field.GetValue(owner) as AbstractParameter;
					if (value != null)
						list.Add(value);
				}
		}

		/// <summary>
		/// Whether one of the owner's parameter fields is linked to the parameter of that name.
		/// </summary>
		internal static bool IsUsing(object owner, string name)
		{
			var list = new List<AbstractParameter>();
			Collect(owner, list);
			return list.Exists(p => p.parameter != null && p.parameter.name == name);
		}
	}
}//#End of namespace
