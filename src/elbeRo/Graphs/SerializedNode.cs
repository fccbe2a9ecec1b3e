/*
 * A graph node stored as a ScriptableObject. It is identified by a random GUID string and an int
 * hash of that string, created on the first enable while the hash is still zero, or on demand when
 * the string is read. Instantiate makes a copy attached to a new parent graph.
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
	public class SerializedNode : ScriptableObject, INode {

		/// <summary>
		/// A hash of 0 marks a node that has not been given a GUID yet.
		/// </summary>
		public const int InvalidGuidHash = 0;
		public const string InvalidGuid = null;

		[SerializeField]
		private string tag;

		[SerializeField][HideInInspector]
		private SerializedGraph parent;

		[SerializeField][HideInInspector]
		private string guid;

		[SerializeField][HideInInspector]
		private int guidHash;

		[SerializeField][HideInInspector]
		protected Vector3 position = Vector3.zero;

		public IGraph Parent { get { return parent; } }

		public string UniqueName { get { return name; } }

		public string Guid {
			get {
				// Reading Guid while the string is empty generates a new GUID and a new hash
				// together.
				if(string.IsNullOrEmpty(guid)) {
					InitGuid();
				}
				return guid;
			}
		}

		public int GuidHash { get { return guidHash; } }

		protected virtual void OnEnable() {
			hideFlags = HideFlags.HideInHierarchy;
			// Both fields are serialized, so a node keeps its identity across loads.
			// Object.Instantiate copies them, so a clone shares its source's GuidHash.
			if(guidHash == InvalidGuidHash)
				InitGuid();
		}

		protected virtual void OnDestroy() {
		}

		public virtual Object Instantiate(IGraph parent) {
			var instance = Object.Instantiate(this);
			instance.name = name;
			instance.hideFlags = HideFlags.HideAndDontSave;
			instance.parent = parent as SerializedGraph;
			return instance;
		}

		public void InitGuid() {
			guid = System.Guid.NewGuid().ToString();
			// Different GUIDs can still collide once they are reduced to an int hash.
			guidHash = GraphUtilities.StringToHash(guid);
		}
	}
}
