/*
 * A state action that receives enter, exit, update, late update, fixed update and animator IK
 * callbacks.
 */
namespace elbeRo.Statemachine
{
    public interface IAction
    {
        void OnStateEnter();
        void OnStateExit();
        void OnStateUpdated();
        void OnStateLateUpdated();
        void OnStateFixedUpdated();
        void OnAnimatorIK(int layer);
    }
}
