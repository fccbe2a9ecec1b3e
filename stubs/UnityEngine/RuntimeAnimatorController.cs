// Stands in for the Unity engine: RuntimeAnimatorController, an Animator's controller. It holds its layers and
// their states (the first state of a layer is its default) with the StateMachineBehaviours on each; read from
// JSON like other assets ("layers": [{"name": "Base Layer", "states": [{"name": "Idle", "behaviours": [...]}]}]).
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
		}

		[SerializeField]
		internal Layer[] layers = new Layer[0];
	}
}
