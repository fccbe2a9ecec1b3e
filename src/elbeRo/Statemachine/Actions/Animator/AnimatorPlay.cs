namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Play the specified state
    /// </summary>
    [AddComponentMenu("Animator/Play")]
    public sealed class AnimatorPlay : AbstractAnimatorAction
    {
        /// <summary>
        ///   The name of the destination state
        /// </summary>
        [SerializeField]
        private StringParameter stateName;

        /// <summary>
        ///   Layer index containing the destination state
        /// </summary>
        [SerializeField]
        private int layer;

        /// <summary>
        ///   If true, uses normalized time
        /// </summary>
        [SerializeField]
        private bool useTime;

        /// <summary>
        ///   Position to start the animation, normalized from 0 to 1
        /// </summary>
        [SerializeField]
        [HideIf("useTime", false)]
        private float normalizedTime;

        /// <summary>
        /// Plays the state once, on entry only; later updates do not call Play again.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (this.animator)
            {
                // With useTime, playback starts at normalizedTime, so 0.5 starts halfway through
                // the clip.
                if (this.useTime)
                {
                    this.animator.Play(this.stateName, this.layer, this.normalizedTime);
                }
                else
                {
                    // Without useTime, Play is called with no time, so the inspector value is
                    // ignored.
                    this.animator.Play(this.stateName, this.layer);
                }
            }
        }
    }
}
