// Stands in for the Unity engine: UnityEvent and UnityAction (namespace UnityEngine.Events), the callbacks of the
// UI's components. Only listeners added at run time; Invoke calls them in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (var call in listeners.ToArray())
				call(arg0);
		}
	}
}
