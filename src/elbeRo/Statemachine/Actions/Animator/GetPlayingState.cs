namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Get the playing state hash
    /// </summary>
    [AddComponentMenu("Animator/Get Playing State")]
    public sealed class GetPlayingState : AbstractAnimatorAction
    {
        /// <summary>
        ///   Check for the state every frame
        /// </summary>
        [SerializeField]
        private bool everyFrame;

        /// <summary>
        ///   Parameter reference where to store the value
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private IntParameter result;

        /// <summary>
        ///   Layer of the checked sate
        /// </summary>
        [SerializeField]
        public IntParameter layer = 0;

        /// <summary>
        /// The animator is not checked here, so a missing Animator throws on entry.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var info = animator.GetCurrentAnimatorStateInfo(layer);

            // Stores the full path hash, which matches Animator.StringToHash of "Layer.State".
            result.Value = info.fullPathHash;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            // When enabled, refreshes the hash each update so state changes are picked up.
            if (everyFrame)
            {
                var info = animator.GetCurrentAnimatorStateInfo(layer);

                result.Value = info.fullPathHash;
            }
        }
    }
}
