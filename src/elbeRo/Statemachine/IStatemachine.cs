/*
 * A graph specialized to states, with a default state and lookup by name or hash.
 */
namespace elbeRo.Statemachine
{
    public interface IStatemachine : Graphs.IGraph
    {
        IState DefaultState { get; }

        IState FindStateByName(string uniqueName);
        IState FindState(int uniqueNameHash);
    }
}
