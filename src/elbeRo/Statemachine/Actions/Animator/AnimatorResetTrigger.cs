namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Reset a trigger in an animator
    /// </summary>
    [AddComponentMenu("Animator/Reset Trigger")]
    public sealed class AnimatorResetTrigger : AbstractAnimatorParameterAction
    {
        /// <summary>
        /// Clears a pending trigger so a transition it would have fired does not happen.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            animator.ResetTrigger(parameterNameHash);
        }
    }
}
