using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A bool constant, or a link to one of the controller's parameters when not constant (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class BoolParameter : AbstractParameter
	{
		[SerializeField]
		private bool value;

		public BoolParameter(bool value)
		{
			this.value = value;
		}

		public bool Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.BoolValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.BoolValue = value;
			}
		}

		public static implicit operator BoolParameter(bool value)
		{
			return new BoolParameter(value);
		}

		public static implicit operator bool(BoolParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}//#End of namespace
