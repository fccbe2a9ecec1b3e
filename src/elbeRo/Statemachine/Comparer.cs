/*
 * Comparison operators: not equal, equal, less, less or equal, greater, greater or equal.
 */
namespace elbeRo.Statemachine
{
    public enum Comparer
    {
        NotEqual,
        Equal,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual
    }
}
