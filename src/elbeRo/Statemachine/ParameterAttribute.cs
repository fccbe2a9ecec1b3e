using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// Tells the editor what a parameter field may hold: a constant, a link to one of the controller's parameters,
	/// or either; Optional lets it stay empty.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class ParameterAttribute : PropertyAttribute
	{
		public enum Type
		{
			Any,
			Constant,
			ParameterReference
		}

		public Type AllowedType { get; set; }

		public bool Optional { get; set; }
	}
}//#End of namespace
