/*
 * Copies a statemachine asset for each runtime and gives access to its parameters. Instantiate
 * lets the base class copy the graph, then copies every parameter and repoints the parameter
 * fields of the copied actions and conditions from the asset's parameters to those copies, so a
 * runtime's values land on its own parameters. Lookups scan the list by name or hash, and the
 * first match wins; the typed getters and setters and InitializeParameters, which loads saved
 * records, are built on those lookups. OnDestroy destroys the parameter objects along with the
 * controller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A statemachine asset: its graph of states and transitions and the parameters their actions and conditions
	/// share. A runtime works on a copy of its own (Instantiate), so the values it sets stay its own.
	/// </summary>
	public class StatemachineController : Graphs.GraphController
	{
		/// <summary>
		/// The list order is the index order GetSerializedParameter uses, and Instantiate puts each
		/// copy back at the same index.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		[VerifyContiguous]
		protected List<SerializedParameter> parameters = new List<SerializedParameter>();

		/// <summary>
		/// The runtime of this copy; null on the asset.
		/// </summary>
		public StatemachineRuntime Runtime { get; set; }

		public int ParameterCount { get { return parameters.Count; } }

		/// <summary>
		/// Null when the root graph is not an IStatemachine.
		/// </summary>
		internal IStatemachine Statemachine { get { return rootGraph as IStatemachine; } }

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// base.OnDestroy runs first; each parameter is then passed to
			// ELBEROTools.DestroyImmediate, since destroying the controller does not remove the
			// separate objects it refers to.
			for (int i = 0, count = parameters.Count; i < count; ++i)
				ELBEROTools.DestroyImmediate(parameters[i], true);
		}

		/// <summary>
		/// Besides the graph, copies the parameters and links every parameter field of the copied actions and
		/// conditions to the copies.
		/// </summary>
		public override Object Instantiate()
		{
			// The loop below writes into the copy's list by index, so it relies on that list
			// having at least as many entries as this one.
			var instance = (StatemachineController)base.Instantiate();
			// Maps each of this asset's parameters to its copy, so fields can be relinked once
			// every copy exists.
			var copies = new Dictionary<SerializedParameter, SerializedParameter>();
			for (int i = 0, count = parameters.Count; i < count; ++i)
			{
				var copy = Object.Instantiate(parameters[i]);
				copy.name = parameters[i].name;
				// HideAndDontSave keeps the runtime copy out of the hierarchy and out of anything
				// saved.
				copy.hideFlags = HideFlags.HideAndDontSave;
				// The copy points to the copied controller, not to the asset.
				copy.controller = instance;
				instance.parameters[i] = copy;
				copies[parameters[i]] = copy;
			}

			// Fields are collected from the copy's root graph, that is, from the copied actions
			// and conditions.
			var fields = new List<AbstractParameter>();
			((SerializedStatemachine)instance.rootGraph).CollectObjectsUsingParameters(fields);
			SerializedParameter linked;
			// A field linked to one of this asset's parameters is pointed at that parameter's
			// copy; null links and links to parameters not in this list stay as they are.
			for (int i = 0, count = fields.Count; i < count; ++i)
				if (fields[i].Parameter != null && copies.TryGetValue(fields[i].Parameter, out linked))
					fields[i].Parameter = linked;
			return instance;
		}

		public SerializedParameter GetSerializedParameter(int index)
		{
			return parameters[index];
		}

		/// <summary>
		/// Null when no parameter has that name.
		/// </summary>
		public SerializedParameter GetParameter(string name)
		{
			// When names repeat, the first parameter in list order wins.
			return parameters.Find(p => p.name == name);
		}

		SerializedParameter GetParameter(int hash)
		{
			// Works like the name lookup but compares hashes; the hash overloads and
			// InitializeParameters use it.
			return parameters.Find(p => p.hash == hash);
		}

		/// <summary>
		/// Gives each parameter the values of its record, found by hash or else by name; records of no parameter
		/// are passed over.
		/// </summary>
		public void InitializeParameters(ParameterRecord[] records)
		{
			for (int i = 0; i < records.Length; ++i)
			{
				// The hash is tried first and the name second. A record whose hash matches no
				// parameter still loads if its name matches one.
				var parameter = GetParameter(records[i].hash) ?? GetParameter(records[i].name);
				// Unity's bool conversion is false both for null and for a destroyed parameter.
				if (parameter)
					parameter.InitializeFromRecord(records[i]);
			}
		}

		/// <summary>
		/// Sets the trigger, a bool the runtime clears again when it takes a transition whose conditions use it.
		/// </summary>
		public void SetTrigger(string name) { SetBool(name, true); }

		#region Values by name or hash; an unknown parameter reads as the default and takes no value

		/// <summary>
		/// Each call does a fresh linear lookup. A missing parameter reads as false, 0, null,
		/// black, a zero vector or identity, and the setters drop the value.
		/// </summary>
		public bool GetBool(string name) { var p = GetParameter(name); return p ? p.BoolValue : false; }
		public bool GetBool(int hash) { var p = GetParameter(hash); return p ? p.BoolValue : false; }
		public void SetBool(string name, bool value) { var p = GetParameter(name); if (p) p.BoolValue = value; }
		public void SetBool(int hash, bool value) { var p = GetParameter(hash); if (p) p.BoolValue = value; }

		public int GetInt(string name) { var p = GetParameter(name); return p ? p.IntValue : 0; }
		public int GetInt(int hash) { var p = GetParameter(hash); return p ? p.IntValue : 0; }
		public void SetInt(string name, int value) { var p = GetParameter(name); if (p) p.IntValue = value; }
		public void SetInt(int hash, int value) { var p = GetParameter(hash); if (p) p.IntValue = value; }

		public float GetFloat(string name) { var p = GetParameter(name); return p ? p.FloatValue : 0f; }
		public float GetFloat(int hash) { var p = GetParameter(hash); return p ? p.FloatValue : 0f; }
		public void SetFloat(string name, float value) { var p = GetParameter(name); if (p) p.FloatValue = value; }
		public void SetFloat(int hash, float value) { var p = GetParameter(hash); if (p) p.FloatValue = value; }

		public string GetString(string name) { var p = GetParameter(name); return p ? p.StringValue : null; }
		public string GetString(int hash) { var p = GetParameter(hash); return p ? p.StringValue : null; }
		public void SetString(string name, string value) { var p = GetParameter(name); if (p) p.StringValue = value; }
		public void SetString(int hash, string value) { var p = GetParameter(hash); if (p) p.StringValue = value; }

		public Color GetColor(string name) { var p = GetParameter(name); return p ? p.ColorValue : Color.black; }
		public Color GetColor(int hash) { var p = GetParameter(hash); return p ? p.ColorValue : Color.black; }
		public void SetColor(string name, Color value) { var p = GetParameter(name); if (p) p.ColorValue = value; }
		public void SetColor(int hash, Color value) { var p = GetParameter(hash); if (p) p.ColorValue = value; }

		public Vector2 GetVector2(string name) { var p = GetParameter(name); return p ? p.Vector2Value : Vector2.zero; }
		public Vector2 GetVector2(int hash) { var p = GetParameter(hash); return p ? p.Vector2Value : Vector2.zero; }
		public void SetVector2(string name, Vector2 value) { var p = GetParameter(name); if (p) p.Vector2Value = value; }
		public void SetVector2(int hash, Vector2 value) { var p = GetParameter(hash); if (p) p.Vector2Value = value; }

		public Vector3 GetVector3(string name) { var p = GetParameter(name); return p ? p.Vector3Value : Vector3.zero; }
		public Vector3 GetVector3(int hash) { var p = GetParameter(hash); return p ? p.Vector3Value : Vector3.zero; }
		public void SetVector3(string name, Vector3 value) { var p = GetParameter(name); if (p) p.Vector3Value = value; }
		public void SetVector3(int hash, Vector3 value) { var p = GetParameter(hash); if (p) p.Vector3Value = value; }

		public Quaternion GetQuaternion(string name) { var p = GetParameter(name); return p ? p.QuaternionValue : Quaternion.identity; }
		public Quaternion GetQuaternion(int hash) { var p = GetParameter(hash); return p ? p.QuaternionValue : Quaternion.identity; }
		public void SetQuaternion(string name, Quaternion value) { var p = GetParameter(name); if (p) p.QuaternionValue = value; }
		public void SetQuaternion(int hash, Quaternion value) { var p = GetParameter(hash); if (p) p.QuaternionValue = value; }

		public Object GetObject(string name) { var p = GetParameter(name); return p ? p.ObjectValue : null; }
		public Object GetObject(int hash) { var p = GetParameter(hash); return p ? p.ObjectValue : null; }
		public void SetObject(string name, Object value) { var p = GetParameter(name); if (p) p.ObjectValue = value; }
		public void SetObject(int hash, Object value) { var p = GetParameter(hash); if (p) p.ObjectValue = value; }

		/// <summary>
		/// Instance values live only on the parameter; ParameterRecord neither copies nor saves
		/// them.
		/// </summary>
		public object GetInstance(string name) { var p = GetParameter(name); return p ? p.InstanceValue : null; }
		public object GetInstance(int hash) { var p = GetParameter(hash); return p ? p.InstanceValue : null; }
		public void SetInstance(string name, object value) { var p = GetParameter(name); if (p) p.InstanceValue = value; }
		public void SetInstance(int hash, object value) { var p = GetParameter(hash); if (p) p.InstanceValue = value; }

		#endregion
	}
}//#End of namespace
