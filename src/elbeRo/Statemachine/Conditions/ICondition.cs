/*
 * A state-machine condition with enter, update and exit hooks and a Validate check.
 */
namespace elbeRo.Statemachine.Conditions
{
    public interface ICondition
    {
        void OnStateEntered();
        void OnStateUpdated();
        void OnStateExit();

        bool Validate();
    }
}
