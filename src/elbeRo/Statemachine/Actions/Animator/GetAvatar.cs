namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Get an avatar from an animator
    /// </summary>
    [AddComponentMenu("Animator/Get Avatar")]
    public sealed class GetAvatar : AbstractAnimatorAction
    {
        /// <summary>
        ///   Parameter reference where to store the value
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private ObjectParameter result;

        /// <summary>
        /// Reads the avatar once on entry; the animator is not checked, so a missing one throws.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            result.Value = animator.avatar;
        }
    }
}
