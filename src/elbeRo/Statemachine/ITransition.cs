/*
 * A state-machine transition that extends the graph transition with a condition count and state
 * enter, update and exit hooks.
 */
namespace elbeRo.Statemachine
{
    public interface ITransition : Graphs.ITransition
    {
        IStatemachine ParentStatemachine { get; }

        int NumConditions { get; }

        void OnStateEntered();
        void OnStateExit();
        void OnStateUpdated();
    }
}
