/*
 * A state-machine node that extends the graph INode with its owning state machine, indexed
 * actions, and per-frame lifecycle hooks that include animator IK.
 */
namespace elbeRo.Statemachine
{
    public interface IState : Graphs.INode
    {
        IStatemachine ParentStatemachine { get; }

        int NumActions { get; }

        void OnEnter();
        void OnExit();
        void OnUpdate();
        void OnFixedUpdate();
        void OnLateUpdate();
        void OnAnimatorIK(int layer);

        IAction GetAction(int i);
    }
}
