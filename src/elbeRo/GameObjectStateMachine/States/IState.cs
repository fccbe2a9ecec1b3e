namespace elbeRo.GameObjectStateMachine.States
{
    /// <summary>
    /// Marks a state made for the graphs of a game object's statemachine.
    /// </summary>
    public interface IState
    {
    }
}
