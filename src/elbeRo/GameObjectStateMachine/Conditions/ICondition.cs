namespace elbeRo.GameObjectStateMachine.Conditions
{
    /// <summary>
    /// Marks a condition made for the transitions of a game object's statemachine.
    /// </summary>
    public interface ICondition
    {
    }
}
