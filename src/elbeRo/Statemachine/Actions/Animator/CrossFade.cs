namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Create a transition with a fixed normalized duration. The duration is specified in source state normalized time
    /// </summary>
    [AddComponentMenu("Animator/Cross Fade")]
    public sealed class CrossFade : AbstractAnimatorAction
    {
        /// <summary>
        ///   Layer index containing the destination state
        /// </summary>
        [SerializeField]
        [Tooltip ("Layer index containing the destination state.")]
        private IntParameter layer;

        /// <summary>
        ///   The name of the destination state
        /// </summary>
        [SerializeField]
        [Tooltip ("The name of the destination state.")]
        private StringParameter stateName;

        /// <summary>
        ///   Execute the action every frame
        /// </summary>
        [SerializeField]
        [Tooltip("Execute the action every frame.")]
        private bool everyFrame;

        /// <summary>
        ///   The duration of the transition. Value is in source state normalized time
        /// </summary>
        [SerializeField]
        [Tooltip ("The duration of the transition. Value is in source state normalized time.")]
        private FloatParameter transitionDuration = 1f;

        /// <summary>
        /// Unlike the other actions, the animator is not checked here, so a missing Animator throws
        /// on entry.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // A duration of 1 spans the whole length of the source state, and 0.25 a quarter of
            // it.
            animator.CrossFade(stateName, transitionDuration, layer);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            // Calling this every frame restarts the cross-fade each frame while the state is
            // active.
            if (everyFrame)
            {
                animator.CrossFade(stateName, transitionDuration, layer);
            }
        }
    }
}
