namespace elbeRo.GameObjectStateMachine.Actions
{
    /// <summary>
    /// Marks a action made for the states of a game object's statemachine.
    /// </summary>
    public interface IAction
    {
    }
}
