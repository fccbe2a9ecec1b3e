namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Activate a trigger in an animator
    /// </summary>
    [AddComponentMenu("Animator/Set Trigger")]
    public sealed class AnimatorSetTrigger : AbstractAnimatorParameterAction
    {
        /// <summary>
        /// Sets the trigger, which the animator consumes when a transition uses it.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            animator.SetTrigger(parameterNameHash);
        }
    }
}
