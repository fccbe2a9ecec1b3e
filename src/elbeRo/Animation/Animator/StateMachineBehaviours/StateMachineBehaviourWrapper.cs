/*
 * Declares two bases for animator behaviours. StateMachineBehaviourStub is a plain class with
 * empty virtual versions of the animator callbacks. StateMachineBehaviourWrapper is an empty
 * subclass of Unity's StateMachineBehaviour, and the behaviours here derive from it, so their base
 * calls reach Unity's own callbacks.
 */
using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
    /// <summary>
    /// Virtual Functions for StateMachine Behaviours
    /// </summary>
    public class StateMachineBehaviourStub
    {
        /// <summary>
        /// Every stub callback does nothing, so a subclass overrides only the ones it needs.
        /// Because the stub does not derive from StateMachineBehaviour, the Animator has no way to
        /// invoke these itself.
        /// </summary>
        public virtual void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMove(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Base Class for StateMachine Behaviours
    /// </summary>
    public class StateMachineBehaviourWrapper : UnityEngine.StateMachineBehaviour
    {
    }
}
