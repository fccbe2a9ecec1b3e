using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// An object constant, or a link to one of the controller's parameters when not constant (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class ObjectParameter : AbstractParameter
	{
		[SerializeField]
		private UnityEngine.Object value;

		public UnityEngine.Object Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.ObjectValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.ObjectValue = value;
			}
		}
	}
}//#End of namespace
