/*
 * Contract for anything that exposes an array of AbstractTransition instances.
 */
namespace elbeRo.UI.Transition
{
    public interface ITransitionContainer
    {
        AbstractTransition[] Transitions { get; }
    }
}
