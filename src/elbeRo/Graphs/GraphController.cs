/*
 * A ScriptableObject that owns a root SerializedGraph and destroys it along with itself.
 * Instantiate produces a runtime copy of the controller and its whole graph tree.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using elbeRo;




#region ### elbeRo : METADATA ###
#endregion ### END : METADATA ###

namespace elbeRo.Graphs {
	public class GraphController : ScriptableObject {

		[SerializeField][HideInInspector][VerifyNotNull]
		protected SerializedGraph rootGraph;

		protected virtual void OnEnable() {

		}

		protected virtual void OnDestroy() {
			ELBEROTools.DestroyImmediate(rootGraph, true);
		}

		public virtual Object Instantiate() {
			var instance = Object.Instantiate(this);
			instance.name = name;
			instance.hideFlags = HideFlags.HideAndDontSave;
			// The cloned graph tree must exist before the next two lines. The Controller setter
			// re-points every descendant graph at the copy, and InstantiateTransitions matches
			// nodes and graphs by their positions in the cloned tree.
			instance.rootGraph = (SerializedGraph)rootGraph.Instantiate();
			instance.rootGraph.Controller = instance;
			rootGraph.InstantiateTransitions(instance.rootGraph);
			return instance;
		}
	}
}
