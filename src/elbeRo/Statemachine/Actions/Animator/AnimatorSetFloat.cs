namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Set a float in an animator
    /// </summary>
    [AddComponentMenu("Animator/Set Float")]
    public sealed class AnimatorSetFloat : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Value to set
        /// </summary>
		[SerializeField]
		private FloatParameter value = 0f;

        /// <summary>
        /// Writes the configured value; it defaults to 0.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            animator.SetFloat(parameterNameHash, this.value);
        }
    }
}
