namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Get a bool in an animator
    /// </summary>
    [AddComponentMenu("Animator/Get Bool")]
    public sealed class AnimatorGetBool : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Parameter reference where to store the value
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private BoolParameter result;

        /// <summary>
        /// Copies the animator's bool into the result parameter reference on each run.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            result.Value = animator.GetBool(parameterNameHash);
        }
    }
}
