// Stands in for the Unity engine: RuntimeAnimatorController, an Animator's controller. It holds its layers and
// their states (the first state of a layer is its default) with the StateMachineBehaviours on each; read from
// JSON like other assets ("layers": [{"name": "Base Layer", "states": [{"name": "Idle", "behaviours": [...]}]}]).
// A state's transitions lead to another state on a trigger, or at once when they name none.
using System;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		[Serializable]
		internal sealed class Layer
		{
			public string name;
			public State[] states;
		}

		[Serializable]
		internal sealed class State
		{
			public string name;
			public StateMachineBehaviour[] behaviours;
			public Transition[] transitions;
		}

		[Serializable]
		internal sealed class Transition
		{
			public string trigger;
			public string to;
		}

		[SerializeField]
		internal Layer[] layers = new Layer[0];
	}
}
