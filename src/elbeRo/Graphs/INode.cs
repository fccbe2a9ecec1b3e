/*
 * A graph node with its owning graph, unique name, and GUID with an integer hash.
 */
namespace elbeRo.Graphs
{
    public interface INode
    {
        IGraph Parent { get; }
        string UniqueName { get; }
        string Guid { get; }
        int GuidHash { get; }
    }
}
