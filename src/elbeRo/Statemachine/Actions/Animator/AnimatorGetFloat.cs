namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Get a Float in an animator
    /// </summary>
    [AddComponentMenu("Animator/Get Float")]
    public sealed class AnimatorGetFloat : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Parameter reference where to store the value
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        /// <summary>
        /// Copies the animator's float into the result parameter reference on each run.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            result.Value = animator.GetFloat(parameterNameHash);
        }
    }
}
