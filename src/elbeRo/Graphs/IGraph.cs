/*
 * Contract for a graph of nodes and transitions that can nest subgraphs, linked upward through
 * Parent and Root. Nodes are looked up by unique name, by GUID hash or by index. FindTransition is
 * overloaded to take a name string or an int. The two transition queries return nothing and
 * instead fill a list the caller passes in, and the Recursive members return lists rather than
 * plain enumerables.
 */
using System.Collections.Generic;

namespace elbeRo.Graphs
{
    public interface IGraph
    {
        INode DefaultNode { get; }

        string Name { get; set; }
        int NodeCount { get; }
        IEnumerable<INode> Nodes { get; }

        List<INode> NodesRecursive { get; }

        List<ITransition> TransitionsRecursive { get; }

        IGraph Parent { get; }
        IGraph Root { get; }
        int TransitionCount { get; }

        IEnumerable<IGraph> Graphs { get; }

        List<IGraph> GraphsRecursive { get; }

        INode FindNodeByName(string uniqueName);
        INode FindNode(int guidHash);

        IGraph GetGraph(int index);
        INode GetNode(int index);

        void GetTransitionsFromNode(IList<ITransition> results, INode state);
        void GetTransitionsToNode(IList<ITransition> results, INode state);

        ITransition FindTransition(string transitionUniqueName);
        ITransition FindTransition(int transitionUniqueName);

        INode ValidateTransitions(IList<ITransition> transitions);
    }
}
