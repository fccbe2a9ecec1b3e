/*
 * A directed edge between two SerializedNodes, stored as a ScriptableObject, with mute and solo
 * flags. Its Validate always passes, and overriding it is how a subclass adds conditions.
 * Instantiate produces a copy bound to a new parent graph and new endpoints, which SerializedGraph
 * uses when it rebuilds transitions in a cloned tree.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using elbeRo;


#region ### elbeRo : METADATA ###
#endregion ### END : METADATA ###

namespace elbeRo.Graphs {
	#region INTERFACES
	#endregion INTERFACES

	[Serializable]
	public class SerializedTransition : ScriptableObject, ITransition {

		[SerializeField][HideInInspector]
		protected SerializedNode source;

		[SerializeField][HideInInspector]
		protected SerializedNode destination;

		[SerializeField][HideInInspector]
		protected SerializedGraph parent;

		[SerializeField][HideInInspector]
		private int uniqueNameHash;

		[SerializeField][HideInInspector]
		private bool solo;

		[SerializeField][HideInInspector]
		private bool mute;

		public INode Source { get { return source; } }
		public INode Destination { get { return destination; } }
		public string UniqueName { get { return name; } }
		public int UniqueNameHash { get { return uniqueNameHash; } }
		public IGraph Parent { get { return parent; } }
		public bool Solo { get { return solo; } }
		public bool Mute { get { return mute; } }

		protected virtual void OnEnable() {
			hideFlags = HideFlags.HideInHierarchy;
		}

		protected virtual void OnDestroy() {
		}

		/// <summary>
		/// SerializedGraph.ValidateTransitions calls this only for unmuted transitions, and the
		/// first one returning true decides the next node.
		/// </summary>
		public virtual bool Validate() {
			return true;
		}

		/// <summary>
		/// The casts require parent to be a SerializedGraph and both endpoints to be SerializedNode
		/// or null; any other implementation throws InvalidCastException. A null source gives a
		/// transition without a source.
		/// </summary>
		public virtual Object Instantiate(IGraph parent, INode source, INode destination) {
			var instance = Object.Instantiate(this);
			instance.name = name;
			instance.hideFlags = HideFlags.HideAndDontSave;
			instance.parent = (SerializedGraph)parent;
			instance.source = (SerializedNode)source;
			instance.destination = (SerializedNode)destination;
			return instance;
		}
	}
}
