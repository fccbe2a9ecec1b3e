namespace elbeRo.Statemachine.Actions.Animator
{
    using UnityEngine;

    /// <summary>
    ///   Base class for all actions that deal with individual parameters of an animation controller
    /// </summary>
    public abstract class AbstractAnimatorParameterAction : AbstractAnimatorAction
    {
        /// <summary>
        ///   Name of the parameter to affect or fetch
        /// </summary>
        [SerializeField]
        protected StringParameter parameterName;

        /// <summary>
        ///   Check if paramter changed each frame
        /// </summary>
        [SerializeField]
        private bool everyFame;

        /// <summary>
        ///   Hashed name of the parameter (forget about strings at runtime)
        /// </summary>
        protected int parameterNameHash = -1;

        /// <summary>
        /// The hash is worked out on every entry so a changed parameter name takes effect.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Must run before PerformAction, since every subclass addresses the parameter only by
            // this hash.
            parameterNameHash = UnityEngine.Animator.StringToHash(this.parameterName.Value);

            // Without an Animator the action does nothing, with no error.
            if (animator)
            {
                PerformAction(animator);
            }
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            // Repeats the action each update only when enabled and an Animator was found.
            if (everyFame && animator)
            {
                PerformAction(animator);
            }
        }

        /// <summary>
        ///   Abstract function that performs some action on an animator component
        /// </summary>
        protected virtual void PerformAction(UnityEngine.Animator animator)
        {
        }
    }
}
