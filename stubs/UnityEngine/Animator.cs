// Stands in for the Unity engine: Animator. Nothing is played. It keeps the parameters the code sets, by name or
// by hash (a trigger stays set until ResetTrigger or until a transition of the controller takes it), and the state
// each layer of its controller is in: a layer starts in its first state, Play, CrossFade and a transition switch it
// at once.
// Leaving and entering a state, it calls OnStateExit and OnStateEnter of that state's StateMachineBehaviours (its
// own copies of them, as Unity's). The root and the IK goals stand where the object stands.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		/// <summary>Per layer: the index of its current state, and the behaviours of each of its states.</summary>
		readonly List<int> states = new List<int>();
		readonly List<StateMachineBehaviour[][]> behaviours = new List<StateMachineBehaviour[][]>();
		[SerializeField] RuntimeAnimatorController controller;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				states.Clear();
				behaviours.Clear();
				Layers();
			}
		}

		public Avatar avatar { get; set; }

		public Vector3 rootPosition { get { return transform.position; } }

		public Quaternion rootRotation { get { return transform.rotation; } }

		public Vector3 GetIKPosition(AvatarIKGoal goal) { return transform.position; }

		public Quaternion GetIKRotation(AvatarIKGoal goal) { return transform.rotation; }

		/// <summary>The CRC-32 of the name, as Unity hashes it.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (var b in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		#region Parameters

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float value; return floats.TryGetValue(id, out value) ? value : 0f; }
		public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { floats[id] = value; }

		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int value; return ints.TryGetValue(id, out value) ? value : 0; }
		public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { ints[id] = value; }

		/// <summary>Reads a bool or a trigger.</summary>
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool value; return bools.TryGetValue(id, out value) && value; }
		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { bools[id] = value; }

		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { SetBool(id, true); Transit(); }
		public void ResetTrigger(string name) { SetBool(name, false); }
		public void ResetTrigger(int id) { SetBool(id, false); }

		#endregion

		#region States

		/// <summary>layer -1 is the first layer holding the state; the state is its name or "Layer.State".</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(StringToHash(stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			var layers = Layers();
			for (int l = 0; l < layers.Length; l++)
				if (layer < 0 || layer == l)
					for (int s = 0; s < layers[l].states.Length; s++)
						if (Info(l, s).fullPathHash == stateNameHash || Info(l, s).shortNameHash == stateNameHash)
						{
							Switch(l, s);
							return;
						}
			Debug.LogWarning("Animator.GotoState: State could not be found");
		}

		/// <summary>No blending here: the layer is in the new state at once.</summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
		{
			Play(stateName, layer, normalizedTimeOffset);
		}

		/// <summary>Never: states switch at once.</summary>
		public bool IsInTransition(int layerIndex) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Layers();
			return layerIndex >= 0 && layerIndex < states.Count && states[layerIndex] >= 0 ? Info(layerIndex, states[layerIndex]) : default(AnimatorStateInfo);
		}

		/// <summary>The controller's layers; on first use each layer enters its first state, as at Unity's first update.</summary>
		RuntimeAnimatorController.Layer[] Layers()
		{
			if (!controller)
				return new RuntimeAnimatorController.Layer[0];
			var layers = controller.layers;
			if (states.Count == 0)
			{
				foreach (var layer in layers)
				{
					var copies = new StateMachineBehaviour[layer.states.Length][];
					for (int s = 0; s < copies.Length; s++)
					{
						var originals = layer.states[s].behaviours ?? new StateMachineBehaviour[0];
						copies[s] = new StateMachineBehaviour[originals.Length];
						for (int b = 0; b < originals.Length; b++)
							copies[s][b] = Instantiate(originals[b]);
					}
					behaviours.Add(copies);
					states.Add(-1);
				}
				for (int l = 0; l < layers.Length; l++)
					if (layers[l].states.Length > 0)
						Switch(l, 0);
			}
			return layers;
		}

		AnimatorStateInfo Info(int layer, int state)
		{
			var layers = controller.layers;
			var name = layers[layer].states[state].name;
			return new AnimatorStateInfo { fullPathHash = StringToHash(layers[layer].name + "." + name), shortNameHash = StringToHash(name) };
		}

		/// <summary>
		/// Takes the transitions out of the current states: one on a set trigger (which it consumes) or one with no
		/// trigger (nothing is played, so the state's exit time has passed at once).
		/// </summary>
		void Transit()
		{
			var layers = Layers();
			for (int l = 0; l < layers.Length; l++)
				for (int hops = 0; hops < layers[l].states.Length && states[l] >= 0; hops++)
				{
					var transitions = layers[l].states[states[l]].transitions ?? new RuntimeAnimatorController.Transition[0];
					var next = System.Array.Find(transitions, t => string.IsNullOrEmpty(t.trigger) || GetBool(t.trigger));
					if (next == null)
						break;
					if (!string.IsNullOrEmpty(next.trigger))
						ResetTrigger(next.trigger);
					Play(next.to, l);
				}
		}

		void Switch(int layer, int state)
		{
			int last = states[layer];
			if (last == state)
				return;
			if (last >= 0)
				foreach (var behaviour in behaviours[layer][last])
					behaviour.OnStateExit(this, Info(layer, last), layer);
			states[layer] = state;
			foreach (var behaviour in behaviours[layer][state])
				behaviour.OnStateEnter(this, Info(layer, state), layer);
		}

		#endregion
	}
}
