using System;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A saved copy of a parameter's values, matched to the parameter again by hash or name
	/// (StatemachineController.InitializeParameters). The object and instance values, which the owner fills in
	/// itself, are kept while the game runs but not saved: an engine object or any instance cannot be written to a
	/// save.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class ParameterRecord
	{
		[DataMember]
		public string name;
		[DataMember]
		public int hash;
		[DataMember]
		public bool boolValue;
		[DataMember]
		public int intValue;
		[DataMember]
		public float floatValue;
		[DataMember]
		public string stringValue;
		[DataMember]
		public Vector2 vector2Value;
		[DataMember]
		public SerializedVector3 vector3Value;
		[DataMember]
		public SerializedQuaternion quaternionValue;
		[DataMember]
		public Color colorValue;

		[NonSerialized]
		public UnityEngine.Object objectValue;
		[NonSerialized]
		public object instanceValue;

		public ParameterRecord(SerializedParameter parameter)
		{
			name = parameter.name;
			hash = parameter.hash;
			boolValue = parameter.BoolValue;
			intValue = parameter.IntValue;
			floatValue = parameter.FloatValue;
			stringValue = parameter.StringValue;
			vector2Value = parameter.Vector2Value;
			vector3Value = parameter.Vector3Value;
			quaternionValue = parameter.QuaternionValue;
			colorValue = parameter.ColorValue;
		}
	}
}//#End of namespace
