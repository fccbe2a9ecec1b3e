namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Get an Int in an animator
    /// </summary>
    [AddComponentMenu("Animator/Get Int")]
    public sealed class AnimatorGetInt : AbstractAnimatorParameterAction
    {
        /// <summary>
        ///   Parameter reference where to store the value
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private IntParameter result;

        /// <summary>
        /// Copies the animator's integer into the result parameter reference on each run.
        /// </summary>
        protected override void PerformAction(UnityEngine.Animator animator)
        {
            result.Value = animator.GetInteger(parameterNameHash);
        }
    }
}
