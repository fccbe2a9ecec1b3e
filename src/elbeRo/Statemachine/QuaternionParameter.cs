using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A quaternion constant, or a link to one of the controller's parameters when not constant (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class QuaternionParameter : AbstractParameter
	{
		[SerializeField]
		private UnityEngine.Quaternion value;

		public QuaternionParameter(UnityEngine.Quaternion value)
		{
			this.value = value;
		}

		public UnityEngine.Quaternion Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.QuaternionValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.QuaternionValue = value;
			}
		}

		public static implicit operator QuaternionParameter(UnityEngine.Quaternion value)
		{
			return new QuaternionParameter(value);
		}

		public static implicit operator UnityEngine.Quaternion(QuaternionParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}//#End of namespace
