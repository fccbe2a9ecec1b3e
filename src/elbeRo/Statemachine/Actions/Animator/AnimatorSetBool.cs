namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Set a bool in an animator
    /// </summary>
    [AddComponentMenu("Animator/Set Bool")]
    public sealed class AnimatorSetBool : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Value to set
        /// </summary>
		[SerializeField]
		private BoolParameter value = true;

        /// <summary>
        /// Writes the configured value; it defaults to true.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            animator.SetBool(parameterNameHash, this.value);
        }
    }
}
