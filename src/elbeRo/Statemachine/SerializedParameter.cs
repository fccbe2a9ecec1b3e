/*
 * A named parameter asset that keeps a serialized default for each supported value type and a
 * separate runtime value that starts unset. Each typed getter copies the default into its runtime
 * slot on first read and returns that slot from then on. Setters and InitializeFromRecord
 * therefore change the live value without touching the defaults. OnEnable gives the asset a hash
 * taken from its name when none is stored, and ToString reports whichever value matches type.
 */
using System;

namespace elbeRo.Statemachine
{
	using UnityEngine;

	public sealed class SerializedParameter : ScriptableObject
	{
		/// <summary>
		/// Identifier used in place of the name. OnEnable fills it only while it is still zero, so
		/// a stored non-zero hash is kept even if the asset is renamed.
		/// </summary>
		[SerializeField]
		public int hash;

		[SerializeField]
		public string defaultStringValue = string.Empty;
		[SerializeField]
		public bool defaultBoolValue;
		[SerializeField]
		public int defaultIntValue;
		[SerializeField]
		public float defaultFloatValue;
		[SerializeField]
		public UnityEngine.Vector2 defaultVector2Value = UnityEngine.Vector2.zero;
		[SerializeField]
		public UnityEngine.Vector3 defaultVector3Value = UnityEngine.Vector3.zero;
		[SerializeField]
		public UnityEngine.Quaternion defaultQuaternionValue = UnityEngine.Quaternion.identity;
		[SerializeField]
		public UnityEngine.Color defaultColorValue = Color.black;
		[SerializeField]
		public UnityEngine.Object defaultObjectValue;

		[SerializeField]
		public StatemachineController controller;
		[SerializeField]
		public ParameterType type = ParameterType.Bool;
		/// <summary>
		/// Serialized flag exposed read-only through Hidden; nothing in this class changes it.
		/// </summary>
		[SerializeField]
		private bool hidden;

		/// <summary>
		/// Runtime values: null means not yet read or set, and the first read of the matching
		/// property fills the slot from its default field.
		/// </summary>
		private bool? boolValue;
		private int? intValue;
		private float? floatValue;
		private string stringValue;
		private UnityEngine.Vector2? vector2Value;
		private UnityEngine.Vector3? vector3Value;
		private UnityEngine.Quaternion? quaternionValue;
		private UnityEngine.Color? colorValue;
		private UnityEngine.Object objectValue;
		private object instanceValue;

		public bool BoolValue
		{
			get
			{
				if (!boolValue.HasValue)
					boolValue = defaultBoolValue;
				return boolValue.Value;
			}
			set { boolValue = value; }
		}

		public int IntValue
		{
			get
			{
				if (!intValue.HasValue)
					intValue = defaultIntValue;
				return intValue.Value;
			}
			set { intValue = value; }
		}

		public float FloatValue
		{
			get
			{
				if (!floatValue.HasValue)
					floatValue = defaultFloatValue;
				return floatValue.Value;
			}
			set { floatValue = value; }
		}

		public string StringValue
		{
			get
			{
				// Only null counts as unset here, so an empty string set at runtime is kept rather
				// than replaced by defaultStringValue.
				if (stringValue == null)
					stringValue = defaultStringValue;
				return stringValue;
			}
			set { stringValue = value; }
		}

		public UnityEngine.Vector2 Vector2Value
		{
			get
			{
				if (!vector2Value.HasValue)
					vector2Value = defaultVector2Value;
				return vector2Value.Value;
			}
			set { vector2Value = value; }
		}

		public UnityEngine.Vector3 Vector3Value
		{
			get
			{
				if (!vector3Value.HasValue)
					vector3Value = defaultVector3Value;
				return vector3Value.Value;
			}
			set { vector3Value = value; }
		}

		public UnityEngine.Quaternion QuaternionValue
		{
			get
			{
				if (!quaternionValue.HasValue)
					quaternionValue = defaultQuaternionValue;
				return quaternionValue.Value;
			}
			set { quaternionValue = value; }
		}

		public UnityEngine.Color ColorValue
		{
			get
			{
				if (!colorValue.HasValue)
					colorValue = defaultColorValue;
				return colorValue.Value;
			}
			set { colorValue = value; }
		}

		public UnityEngine.Object ObjectValue
		{
			get
			{
				// Uses Unity's object truth test, so a destroyed object, like a null one, falls
				// back to defaultObjectValue.
				if (!objectValue)
					objectValue = defaultObjectValue;
				return objectValue;
			}
			set { objectValue = value; }
		}

		public object InstanceValue
		{
			// Has no default; it stays null until it is set or copied from a record.
			get { return instanceValue; }
			set { instanceValue = value; }
		}

		public bool Hidden
		{
			get { return hidden; }
		}

		private void OnEnable()
		{
			// Keeps the asset out of the hierarchy view.
			hideFlags = HideFlags.HideInHierarchy;
			if (hash == 0)
				hash = Animator.StringToHash(name);
		}

		/// <summary>
		/// Copies each runtime slot from the record. The object and instance slots keep their
		/// current value when the record holds a null reference; the others take the record's value
		/// as is.
		/// </summary>
		public void InitializeFromRecord(ParameterRecord parameter)
		{
			boolValue = parameter.boolValue;
			intValue = parameter.intValue;
			floatValue = parameter.floatValue;
			stringValue = parameter.stringValue;
			vector2Value = (UnityEngine.Vector2)parameter.vector2Value;
			vector3Value = (UnityEngine.Vector3)parameter.vector3Value;
			quaternionValue = (UnityEngine.Quaternion)parameter.quaternionValue;
			colorValue = (UnityEngine.Color)parameter.colorValue;
			objectValue = (Object)parameter.objectValue ?? objectValue;
			instanceValue = parameter.instanceValue ?? instanceValue;
		}

		public override string ToString()
		{
			// Trigger reads BoolValue, and Object and GameObject both read ObjectValue; an
			// unlisted type falls back to the base string.
			switch (type)
			{
				case ParameterType.Bool: return BoolValue.ToString();
				case ParameterType.Int: return IntValue.ToString();
				case ParameterType.Float: return FloatValue.ToString();
				case ParameterType.String: return StringValue.ToString();
				case ParameterType.Vector2: return Vector2Value.ToString();
				case ParameterType.Vector3: return Vector3Value.ToString();
				case ParameterType.Quaternion: return QuaternionValue.ToString();
				case ParameterType.Object: return ObjectValue.ToString();
				case ParameterType.GameObject: return ObjectValue.ToString();
				case ParameterType.Instance: return InstanceValue.ToString();
				case ParameterType.Color: return ColorValue.ToString();
				case ParameterType.Trigger: return BoolValue.ToString();
				default: return base.ToString();
			}
		}
	}

}//#End of namespace
