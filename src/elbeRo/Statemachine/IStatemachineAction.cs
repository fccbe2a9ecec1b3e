namespace elbeRo.Statemachine
{
    /// <summary>
    /// Marks an action that fits the states of every kind of statemachine.
    /// </summary>
    public interface IStatemachineAction
    {
    }
}
