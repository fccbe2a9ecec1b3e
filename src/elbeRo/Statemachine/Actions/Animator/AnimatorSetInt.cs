namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Set an int in an animator
    /// </summary>
    [AddComponentMenu("Animator/Set Int")]
    public sealed class AnimatorSetInt : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Value to set
        /// </summary>
		[SerializeField]
		private IntParameter value = 0;

        /// <summary>
        /// Writes the configured value; it defaults to 0.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            animator.SetInteger(parameterNameHash, this.value);
        }
    }
}
