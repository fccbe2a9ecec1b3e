using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A int constant, or a link to one of the controller's parameters when not constant (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class IntParameter : AbstractParameter
	{
		[SerializeField]
		private int value;

		public IntParameter(int value)
		{
			this.value = value;
		}

		public int Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.IntValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.IntValue = value;
			}
		}

		public static implicit operator IntParameter(int value)
		{
			return new IntParameter(value);
		}

		public static implicit operator int(IntParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}//#End of namespace
