/*
 * A graph stored as a ScriptableObject that holds nodes, child graphs and transitions. The
 * recursive properties flatten the tree in a fixed order. GetNextNode follows the first unmuted
 * transition that validates out of a node. Copying happens in two steps: Instantiate clones nodes
 * and child graphs, then InstantiateTransitions rebuilds every transition by matching positions in
 * the flattened node and graph lists of the source and the clone. OnEnable makes sure the lists
 * exist, and OnDestroy destroys every object the graph holds.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

using elbeRo;


#region ### elbeRo : METADATA ###
#endregion ### END : METADATA ###

namespace elbeRo.Graphs {
	#region INTERFACES

	#endregion INTERFACES

	[Serializable]
	public class SerializedGraph : ScriptableObject, IGraph {

		/// <summary>
		/// NonSerialized keeps this delegate out of Unity's saved data.
		/// </summary>
		[NonSerialized]
		public Action OnGraphDirty;

		[SerializeField][HideInInspector]
		protected string tag;

		[SerializeField][HideInInspector][VerifyContiguous]
		protected List<SerializedNode> nodes;

		[SerializeField][HideInInspector]
		protected SerializedNode defaultNode;

		[SerializeField][HideInInspector]
		protected List<SerializedGraph> childGraphs;

		[SerializeField][HideInInspector]
		protected Vector3[] childGraphPositions;

		[SerializeField][HideInInspector][VerifyContiguous]
		protected List<SerializedTransition> transitions;

		/// <summary>
		/// parent is null for a root graph; Instantiate sets it on cloned children.
		/// </summary>
		[SerializeField][HideInInspector]
		private SerializedGraph parent;

		[SerializeField][HideInInspector][VerifyNotNull]
		protected GraphController controller;

		[SerializeField][HideInInspector]
		protected Vector3 position = Vector3.zero;

		[SerializeField][HideInInspector]
		protected Vector3 parentPosition = Vector3.zero;

		#region Cached
		/// <summary>
		/// This is a reusable buffer for GetNextNode, cleared at the start of each call instead of
		/// allocating a new list.
		/// </summary>
		IList<ITransition> cachedValidatingTransitions = new List<ITransition>();
		#endregion Cached

		#region Helpers
		public INode DefaultNode { 
			get { return defaultNode; } 
		}

		public GraphController Controller { 
			get { return controller; } 
			// GraphsRecursive already includes every descendant, and each child's setter walks its
			// own subtree again, so deeper graphs are assigned more than once, always with the
			// same value.
			set { 
				controller = value;
				var graph = GraphsRecursive;
				for(int i = 0, c = graph.Count; i < c; ++i)
					(graph[i] as SerializedGraph).Controller = controller;
			} 
		}
		#endregion Helpers

		public IGraph Parent { get { return parent; } }

		/// <summary>
		/// Root climbs parent links to the topmost graph and returns this graph when it has no
		/// parent. Unity's bool conversion treats a destroyed parent as absent.
		/// </summary>
		public IGraph Root {
			get {
				var temp = parent;
				while(temp) {
					if(temp.parent) {
						temp = temp.parent;
						continue;
					}

					return temp;
				}
				return this;
			}
		}

		public string Name { get { return name; } set { name = value; } }

		/// <summary>
		/// The order is this graph's nodes, then each child's full subtree in child order.
		/// InstantiateTransitions relies on this order being identical for a source graph and its
		/// clone.
		/// </summary>
		public List<INode> NodesRecursive {
			get {
				var results = new List<INode>();
				results.AddRange(Nodes);

				var graphCount = GraphCount;
				for(int i = 0; i < graphCount; i++)
					results.AddRange(GetGraph(i).NodesRecursive);
				return results;
			}
		}

		public IEnumerable<INode> Nodes {
			get { 
				var valid = NodeCount;
				var nodes = new INode[valid];
				for(int i = 0; i < valid; i++)
					nodes[i] = GetNode(i);
				return nodes;
			} 
		}

		public int GraphCount { get { return childGraphs.Count; } }

		public int NodeCount { get { return nodes.Count; } }

		/// <summary>
		/// Only transitions held in this graph's own list are gathered here, grouped by source node
		/// in NodesRecursive order. A transition whose non-null source lies outside this subtree is
		/// not returned.
		/// </summary>
		public List<ITransition> TransitionsRecursive {
			get {
				var nodes = NodesRecursive;
				var result = new List<ITransition>();
				for(int i = 0, c = nodes.Count; i < c; ++i) {
					var node = nodes[i];
					GetTransitionsFromNode(result, node);
				}
				// Transitions with no source node are collected last, by passing null as the node
				// to match.
				GetTransitionsFromNode(result, null);
				for(int i = 0, c = GraphCount; i < c; ++i)
					result.AddRange((GetGraph(i) as SerializedGraph).TransitionsRecursive);
				return result;
			}
		}

		public IEnumerable<IGraph> Graphs {
			get { 
				var valid = GraphCount;
				var graphs = new IGraph[valid];
				for(int i = 0; i < valid; i++)
					graphs[i] = GetGraph(i);
				return graphs;
			} 
		}

		/// <summary>
		/// Direct children come first, then each child's descendants. For example, children A and
		/// B, with A holding A1, give [A, B, A1].
		/// </summary>
		public List<IGraph> GraphsRecursive {
			get {
				var childCount = GraphCount;
				var results = new List<IGraph>();
				results.AddRange(Graphs);

				for(int i = 0; i < childCount; i++)
					results.AddRange(GetGraph(i).GraphsRecursive);
				return results;
			}
		}

		public int TransitionCount { get { return transitions.Count; } }

		/// <summary>
		/// Fresh instances start with null lists, so each list is created here before any property
		/// touches it.
		/// </summary>
		protected virtual void OnEnable() {
			hideFlags = HideFlags.HideInHierarchy;
			if(nodes == null)
				nodes = new List<SerializedNode>();
			if(childGraphs == null)
				childGraphs = new List<SerializedGraph>();
			if(transitions == null)
				transitions = new List<SerializedTransition>();
		}

		/// <summary>
		/// Each destroyed child graph runs its own OnDestroy, so the cleanup cascades down the
		/// whole tree.
		/// </summary>
		protected virtual void OnDestroy() {
			var nodeCount = nodes.Count;
			for(int i = 0; i < nodeCount; i++)
				if(nodes[i] != null)
					ELBEROTools.DestroyImmediate(nodes[i], true);

			for(int i = 0, c = transitions.Count; i < c; ++i)
				if(transitions[i] != null)
					ELBEROTools.DestroyImmediate(transitions[i], true);

			for(int i = 0, c = childGraphs.Count; i < c; ++i)
				if(childGraphs[i] != null)
					ELBEROTools.DestroyImmediate(childGraphs[i], true);
		}

		/// <summary>
		/// The whole subtree is searched, and the first match in NodesRecursive order wins; the
		/// result is null when nothing matches.
		/// </summary>
		public INode FindNodeByName(string uniqueName) {
			return NodesRecursive.Find(s => s.UniqueName == uniqueName);
		}

		public INode FindNode(int guidHash) {
			return NodesRecursive.Find(s => s.GuidHash == guidHash);
		}

		/// <summary>
		/// Both FindTransition overloads search only this graph's own transitions, not those of its
		/// children.
		/// </summary>
		public ITransition FindTransition(string transitionUniqueName) {
			return transitions.Find(t => t.UniqueName == transitionUniqueName);
		}

		public ITransition FindTransition(int transitionUniqueName) {
			return transitions.Find(t => t != null && t.UniqueNameHash == transitionUniqueName);
		}

		public IGraph GetGraph(int index) {
			return childGraphs[index];
		}

		public INode GetNode(int index) {
			return nodes[index];
		}

		/// <summary>
		/// Results are appended, never cleared. A null node matches the transitions that have no
		/// source.
		/// </summary>
		public void GetTransitionsFromNode(IList<ITransition> results, INode node) {
			for(int i = 0, c = transitions.Count; i < c; i++) {
				var t = transitions[i];
				if(t != null && t.Source == node)
					results.Add(t);
			}
		}

		/// <summary>
		/// Unlike the source lookup, a null target node returns nothing.
		/// </summary>
		public void GetTransitionsToNode(IList<ITransition> results, INode node) {
			if(node != null) {
				for(int i = 0, c = transitions.Count; i < c; i++) {
					var t = transitions[i];
					if(t != null && t.Destination == node)
						results.Add(t);
				}
			}
		}

		/// <summary>
		/// from may be null to select transitions without a source, but a null to yields no
		/// results.
		/// </summary>
		public void GetTransitions(IList<ITransition> results, INode from, INode to) {
			if(to != null) {
				for(int i = 0, c = transitions.Count; i < c; i++) {
					var t = transitions[i];
					if(t != null && t.Source == from && t.Destination == to)
						results.Add(t);
				}
			}
		}

		/// <summary>
		/// Null entries in nodes are skipped.
		/// </summary>
		public void GetTransitionsToNodes(IList<ITransition> results, params INode[] nodes) {
			for(int n = 0, l = nodes.Length; n < l; n++) {
				var destination = nodes[n];
				if(destination != null)
					GetTransitionsToNode(results, destination);
			}
		}

		/// <summary>
		/// Gathers transitions that lead out of the given node and returns the first
		/// valid destination.
		/// </summary>
		public INode GetNextNode(INode node) {
			// Clearing first is required because the buffer keeps the previous call's transitions.
			cachedValidatingTransitions.Clear();
			GetTransitionsFromNode(cachedValidatingTransitions, node);
			return ValidateTransitions(cachedValidatingTransitions);
		}

		/// <summary>
		/// List order sets the priority. Muted transitions are skipped before Validate is called,
		/// and null is returned when none pass.
		/// </summary>
		public virtual INode ValidateTransitions(IList<ITransition> transitions) {
			var count = transitions.Count;
			for(var i = 0; i < count; i++) {
				var t = transitions[i];
				if(!t.Mute && t.Validate()) {
					return t.Destination;
				}
			}
			return null;
		}

		public virtual Object Instantiate() {
			// Object.Instantiate copies the lists still pointing at the original nodes, child
			// graphs and transitions. The loops below replace nodes and child graphs slot by slot,
			// and the transitions stay the originals until InstantiateTransitions clears them.
			var instance = Object.Instantiate(this);
			instance.name = name;
			instance.hideFlags = HideFlags.HideAndDontSave;
			var count = nodes.Count;
			for(int i = 0; i < count; i++) {
				var node = (SerializedNode)nodes[i].Instantiate(instance);
				instance.nodes[i] = node;
				// defaultNode is remapped to the clone of whichever original node it referenced.
				if(nodes[i] == defaultNode)
					instance.defaultNode = node;
			}
			var gcount = childGraphs.Count;
			for(int i = 0; i < gcount; i++) {
				instance.childGraphs[i] = (SerializedGraph)childGraphs[i].Instantiate();
				// Setting parent lets Parent and Root work inside the cloned tree.
				instance.childGraphs[i].parent = instance;
			}

			return instance;
		}

		/// <summary>
		/// target must be a clone made by this graph's Instantiate, so the flattened node and graph
		/// lists of both trees line up index for index. Every transition list in the target tree is
		/// emptied and then refilled with copies that point at the target's nodes.
		/// </summary>
		public virtual void InstantiateTransitions(SerializedGraph target) {
			var transitions = TransitionsRecursive;
			var srcNodes = NodesRecursive;
			var targetNodes = target.NodesRecursive;
			var srcGraphs = GraphsRecursive;
			var targetGraphs = target.GraphsRecursive;
			target.transitions.Clear();
			for(int g = 0, gc = targetGraphs.Count; g < gc; ++g)
				(targetGraphs[g] as SerializedGraph).transitions.Clear();
			
			for(var i = 0; i < transitions.Count; i++) {
				var transition = transitions[i] as SerializedTransition;
				if(transition) {
					var srcIndex = srcNodes.IndexOf(transition.Source);
					var destIndex = srcNodes.IndexOf(transition.Destination);
					// A transition whose destination is not in this subtree is not copied. A
					// source that is not found becomes a null source on the copy.
					if(destIndex >= 0) {
						var owner = target;
						// Each transition goes into the clone of the graph that held it. For
						// example, one held by srcGraphs[0] goes to targetGraphs[0]; if no child
						// graph holds it, it goes to target itself.
						for(int g = 0, gc = srcGraphs.Count; g < gc; ++g)
							if((srcGraphs[g] as SerializedGraph).transitions.Contains(transition))
								owner = targetGraphs[g] as SerializedGraph;
						var instance = (SerializedTransition)transition.Instantiate(owner, srcIndex < 0 ? null : targetNodes[srcIndex], targetNodes[destIndex]);
						owner.transitions.Add(instance);
					}
				}
			}
		}
	}
}
