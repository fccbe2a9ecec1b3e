using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A float constant, or a link to one of the controller's parameters when not constant (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class FloatParameter : AbstractParameter
	{
		[SerializeField]
		private float value;

		public FloatParameter(float value)
		{
			this.value = value;
		}

		public float Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.FloatValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.FloatValue = value;
			}
		}

		public static implicit operator FloatParameter(float value)
		{
			return new FloatParameter(value);
		}

		public static implicit operator float(FloatParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}//#End of namespace
