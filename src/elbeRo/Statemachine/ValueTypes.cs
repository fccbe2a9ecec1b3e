/*
 * Typed parameter wrappers that either hold a local constant or forward to a linked runtime
 * parameter through the base class's parameter field. Reads use the linked value when the wrapper
 * is not constant and a link exists, and the local field otherwise. Writes go to the link under
 * the same test and are dropped otherwise. Implicit conversions let plain values stand where a
 * wrapper is expected, and the reverse.
 */
using UnityEngine;

namespace elbeRo.Statemachine
{
	[System.Serializable]
	public sealed class StringParameter : AbstractParameter
	{
		[SerializeField]
		private string value;

		/// <summary>
		/// Private, so outside serialization the implicit conversion from string is the way to
		/// build one.
		/// </summary>
		private StringParameter(string value)
		{
			this.value = value;
		}

		public string Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.StringValue;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.StringValue = value;
			}
		}

		public static implicit operator StringParameter(string value)
		{
			return new StringParameter(value);
		}

		public static implicit operator string(StringParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	[System.Serializable]
	public sealed class TriggerParameter : AbstractParameter
	{
		/// <summary>
		/// Forced non-constant because a trigger has no local value; both Value accessors go
		/// straight to the linked parameter's BoolValue.
		/// </summary>
		public TriggerParameter()
		{
			constant = false;
		}

		public bool Value
		{
			get { return parameter.BoolValue; }
			set { parameter.BoolValue = value; }
		}

		public static implicit operator bool(TriggerParameter parameter)
		{
			return parameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	[System.Serializable]
	public sealed class Vector2Parameter : AbstractParameter
	{
		[SerializeField]
		private UnityEngine.Vector2 value;

		public Vector2Parameter(UnityEngine.Vector2 value)
		{
			this.value = value;
		}

		public UnityEngine.Vector2 Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.Vector2Value;
				return value;
			}
			// Assigning to a constant or unlinked wrapper leaves the stored value unchanged;
			// setting (1, 2) on a constant holding (0, 0) still reads (0, 0).
			set
			{
				if (!IsConstant && parameter != null)
					parameter.Vector2Value = value;
			}
		}

		public static implicit operator Vector2Parameter(UnityEngine.Vector2 value)
		{
			return new Vector2Parameter(value);
		}

		public static implicit operator UnityEngine.Vector2(Vector2Parameter boolParameter)
		{
			return boolParameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	[System.Serializable]
	public sealed class Vector3Parameter : AbstractParameter
	{
		[SerializeField]
		private UnityEngine.Vector3 value;

		public Vector3Parameter(UnityEngine.Vector3 value)
		{
			this.value = value;
		}

		public UnityEngine.Vector3 Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.Vector3Value;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.Vector3Value = value;
			}
		}

		public static implicit operator Vector3Parameter(UnityEngine.Vector3 value)
		{
			return new Vector3Parameter(value);
		}

		public static implicit operator UnityEngine.Vector3(Vector3Parameter boolParameter)
		{
			return boolParameter.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}

}//#End of namespace
