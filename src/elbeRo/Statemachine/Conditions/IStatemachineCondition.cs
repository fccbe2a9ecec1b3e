namespace elbeRo.Statemachine.Conditions
{
    /// <summary>
    /// Marks a condition that fits the transitions of every kind of statemachine.
    /// </summary>
    public interface IStatemachineCondition
    {
    }
}
